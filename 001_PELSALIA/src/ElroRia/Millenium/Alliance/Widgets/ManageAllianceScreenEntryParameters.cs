/*
 * Carries the management category that an entry represents. The parameterless constructor leaves
 * CategoryType at the enum's default value.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class ManageAllianceScreenEntryParameters : WidgetParameters
    {
        public ManageAllianceScreenCategoryType CategoryType;

        public ManageAllianceScreenEntryParameters(ManageAllianceScreenCategoryType categoryType)
        {
            CategoryType = categoryType;
        }

        public ManageAllianceScreenEntryParameters()
        {
        }
    }
}
