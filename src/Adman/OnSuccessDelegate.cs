/*
 * Callback signature for a successful fetch, carrying the returned AdmanData.
 */
namespace Adman
{
	public delegate void OnSuccessDelegate (AdmanData data);
}
