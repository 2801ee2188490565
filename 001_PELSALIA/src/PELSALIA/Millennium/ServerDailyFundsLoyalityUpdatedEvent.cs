using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Holds one DailyAllianceHelpBar in a property named DailyFundsloyaltyHelpBar, behind a
    /// private setter. Set stores the reference and returns the same instance.
    /// </summary>
    public class ServerDailyFundsLoyalityUpdatedEvent : GameEvent
    {
        public DailyAllianceHelpBar DailyFundsloyaltyHelpBar { get; private set; }

        public ServerDailyFundsLoyalityUpdatedEvent Set(DailyAllianceHelpBar dailyFundsloyaltyHelpBar)
        {
            DailyFundsloyaltyHelpBar = dailyFundsloyaltyHelpBar;
            return this;
        }
    }
}
