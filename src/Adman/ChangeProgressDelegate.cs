/*
 * Callback signature that reports a position together with a total length.
 */
namespace Adman
{

	public delegate void ChangeProgressDelegate (float position, float length);
}
