/*
 * An empty alliance mobilization screen that takes all of its behaviour from ScreenWithTabs with
 * the default tab parameters.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance.Metadata;
using ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class AllianceMobilizationScreen : ScreenWithTabs<ScreenWithTabsParameters>
    {
    }
}
