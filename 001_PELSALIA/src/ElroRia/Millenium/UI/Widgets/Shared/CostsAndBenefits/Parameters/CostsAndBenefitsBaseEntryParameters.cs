/*
 * Holds what every entry shares: the id of the item it refers to and a description, which is
 * "none" when built without arguments.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
    public class CostsAndBenefitsBaseEntryParameters : WidgetParameters
    {
        public string Description;
        public CostsAndBenefitsBaseEntryParameters(int wodId, string description)
        {
            WodId = wodId;
            Description = description;
        }
        public CostsAndBenefitsBaseEntryParameters()
        {
            Description = "none";
        }

        public int WodId { get; set; }
    }
}
