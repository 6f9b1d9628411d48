/*
 * Names the user marital status values, from single to engaged.
 */
namespace FyberPlugin
{
	
	public enum UserMaritalStatus
	{
		single,
		relationship,
		married,
		divorced,
		engaged

	}
}
