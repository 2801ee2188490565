/*
 * Parameters for a reward row. Set fills the handler-driven id and amount. SetCustom supplies
 * texts and an icon that the row prefers over handler values whenever they are non-empty.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class CustomOneTimeRewardEntryParameters : WidgetParameters
    {
        public int WodId;
        /// <summary>
        /// Only Amount &gt; 0 makes the row show its amount label.
        /// </summary>
        public double Amount;
        public string AmountLocalizedText;
        /// <summary>
        /// Passed unchanged to the handler when it builds the icon widget parameters.
        /// </summary>
        public object OriginalData;

        public string CustomIcon;
        public string CustomDescription;
        public string CustomAmount;

        public CustomOneTimeRewardEntryParameters Set(int wodId, double amount, string amountLocalizedText, object originalData = null)
        {
            WodId = wodId;
            Amount = amount;
            AmountLocalizedText = amountLocalizedText;
            OriginalData = originalData;
            return this;
        }

        public CustomOneTimeRewardEntryParameters SetCustom(string customIcon, string customDescription, string customAmount)
        {
            CustomIcon = customIcon;
            CustomDescription = customDescription;
            CustomAmount = customAmount;
            return this;
        }
    }
}
