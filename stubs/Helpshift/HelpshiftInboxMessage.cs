// Stand-in for the Helpshift SDK's inbox message (Helpshift.HelpshiftInboxMessage): the type the
// game's IHelpshiftInboxDelegate receives; the game reads none of its members.
namespace Helpshift
{
	public class HelpshiftInboxMessage
	{
	}
}
