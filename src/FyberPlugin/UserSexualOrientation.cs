/*
 * Names the user sexual orientation values, including an unknown value.
 */
namespace FyberPlugin
{
	
	public enum UserSexualOrientation
	{
		straight,
		bisexual,
		gay,
		unknown
		
	}
}
