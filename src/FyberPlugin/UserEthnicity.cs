/*
 * Names the user ethnicity values that the plugin accepts, ending with other.
 */
namespace FyberPlugin
{
	
	public enum UserEthnicity
	{
		asian,
		black,
		hispanic,
		indian,
		middle_eastern,
		native_american,
		pacific_islander,
		white,
		other
	}
}
