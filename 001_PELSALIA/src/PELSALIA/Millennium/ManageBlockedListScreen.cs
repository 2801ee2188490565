/*
 * A tabbed screen that adds no members to ScreenWithTabs.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ManageBlockedListScreen : ScreenWithTabs<ScreenWithTabsParameters>
    {
    }
}
