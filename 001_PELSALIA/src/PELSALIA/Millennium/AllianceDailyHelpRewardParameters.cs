/*
 * Holds a loyalty amount and a funds amount; the setters are private, so Set is the only way to
 * assign them, and returning this allows chaining.
 */
using Assets.ElroRia.Millenium.Scripts.Alliance.Metadata;

using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class AllianceDailyHelpRewardParameters : WidgetParameters
    {
        public int LoyaltyAmount { get; private set; }
        public int FundsAmount { get; private set; }

        public AllianceDailyHelpRewardParameters Set(int loyaltyAmount, int fundsAmount)
        {
            LoyaltyAmount = loyaltyAmount;
            FundsAmount = fundsAmount;
            return this;
        }
    }
}
