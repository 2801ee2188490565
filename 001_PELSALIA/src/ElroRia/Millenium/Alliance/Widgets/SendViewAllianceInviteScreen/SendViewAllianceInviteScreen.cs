/*
 * Declares a tabbed screen that adds no members of its own to its base.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen
{
	public class SendViewAllianceInviteScreen : ScreenWithTabs<ScreenWithTabsParameters>
	{
	}
}
