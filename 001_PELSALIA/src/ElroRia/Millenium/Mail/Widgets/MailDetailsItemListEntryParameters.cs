/*
 * Parameters for one reward row in mail details: a consumable id, a raw amount, the amount's
 * already formatted text and an optional icon sprite id. Set fills all four and returns the same
 * instance; the icon id defaults to an empty string.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Widgets
{
    public class MailDetailsItemListEntryParameters : WidgetParameters
    {
        public MailDetailsItemListEntryParameters Set(int wodId, double amount, string rewardAmountText, string iconId = "")
        {
            ConsumableWodId = wodId;
            RewardAmount = amount;
            RewardAmountLocalizedText = rewardAmountText;
            IconSpriteId = iconId;
            
            return this;
        }

        public int ConsumableWodId;
        public double RewardAmount;
        public string RewardAmountLocalizedText;
        public string IconSpriteId;
    }
}
