/*
 * Data for one reward row, holding the localized amount text next to the raw numeric amount and a
 * flag for the text style. It is built either from explicit values or empty.
 */
using System;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
  public class CostsAndBenefitsRewardEntryParameters : CostsAndBenefitsBaseEntryParameters
  {
    public string RewardAmountLocalizedText;
    public double RewardAmount;
    public bool ChangeTextStyle;

    public CostsAndBenefitsRewardEntryParameters(string iconId, string description, string rewardAmountLocalizedText,
      double rewardAmount, bool changeTextStyle = true)
      : base(iconId, description)
    {
      RewardAmountLocalizedText = rewardAmountLocalizedText;
      RewardAmount = rewardAmount;
      ChangeTextStyle = changeTextStyle;
    }

    /// <summary>
    /// Leaves the text empty and the amount zero; ChangeTextStyle keeps the bool default false,
    /// while the other constructor defaults it to true.
    /// </summary>
    public CostsAndBenefitsRewardEntryParameters()
    {
      RewardAmountLocalizedText = String.Empty;
      RewardAmount = 0;
    }
  }
}
