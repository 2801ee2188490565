/*
 * Carries the daily alliance help bar for the help screen header; Set stores it and returns the
 * same instance so calls can be chained.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen
{
    public class AllianceHelpScreenHeaderParameters : WidgetParameters
    {
        public Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar DailyFundsloyaltyHelpBar { get; set; }

        public AllianceHelpScreenHeaderParameters Set(Com.Elroria.Millennium.Protobuf.Alliance.Help.DailyAllianceHelpBar dailyFundsloyaltyHelpBar)
        {
            DailyFundsloyaltyHelpBar = dailyFundsloyaltyHelpBar;
            return this;
        }
    }
}
