// Stand-ins for SDK types that the game's files name and nobody calls into: empty.
namespace Adman
{
	public class AdmanId { }
	public class UserId { }
	public class AdmanData { }
}

namespace GoogleSheetsToUnity { }

namespace TeldeZo.BalanceAndEvents { }
