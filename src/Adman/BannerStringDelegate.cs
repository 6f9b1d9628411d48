/*
 * Callback signature for a banner event that carries one string.
 */
namespace Adman
{
	public delegate void BannerStringDelegate (string val);
}
