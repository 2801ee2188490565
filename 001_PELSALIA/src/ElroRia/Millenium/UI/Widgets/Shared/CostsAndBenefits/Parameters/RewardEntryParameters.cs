/*
 * Describes one reward row: the localized amount text, a numeric amount whose sign can pick the
 * text style, and whether that switching applies.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
    public class RewardEntryParameters : CostsAndBenefitsBaseEntryParameters
    {
        public string RewardAmountLocalizedText;
        public double RewardAmount;
        public bool ChangeTextStyle;
        public RewardEntryParameters(int wodId,
            string description,
            string rewardAmountLocalizedText,
            double rewardAmount,
            bool changeTextStyle = true) : base(wodId, description)
        {
            RewardAmountLocalizedText = rewardAmountLocalizedText;
            RewardAmount = rewardAmount;
            ChangeTextStyle = changeTextStyle;
        }
        /// <summary>
        /// Built without arguments, ChangeTextStyle stays false, so the row uses the default style;
        /// the full constructor defaults it to true.
        /// </summary>
        public RewardEntryParameters()
        {
            RewardAmountLocalizedText = string.Empty;
            RewardAmount = 0;
        }
    }
}
