/*
 * Callback signature that reports the ad manager's new AdmanState value.
 */
namespace Adman
{
	public delegate void StateChangedDelegate (AdmanState state);
	
}
