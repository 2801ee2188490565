/*
 * Holds the invite category a category list shows; the parameterless constructor sets it to None.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.AllianceInvitesTab
{
    public class BaseAllianceInvitesCategoryListParameters : WidgetParameters
    {
        public BaseAllianceInvitesCategoryType CategoryType;

        public BaseAllianceInvitesCategoryListParameters(BaseAllianceInvitesCategoryType categoryType)
        {
            CategoryType = categoryType;
        }

        public BaseAllianceInvitesCategoryListParameters()
        {
            CategoryType = BaseAllianceInvitesCategoryType.None;
        }
    }
}
