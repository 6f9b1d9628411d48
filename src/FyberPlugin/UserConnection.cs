/*
 * Names the kinds of user connection: wifi or three_g.
 */
namespace FyberPlugin
{
	
	public enum UserConnection
	{
		wifi,
		three_g
	}
}
