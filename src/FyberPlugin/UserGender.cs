/*
 * Names the user gender values: male, female and other.
 */
namespace FyberPlugin
{
	
	public enum UserGender
	{
		male,
		female,
		other
	}
}
