/*
 * Data bag for a vault investment screen header, holding the investment option, its state, and its
 * total and remaining seconds.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultInvestmentScreenHeaderParameters : WidgetParameters
    {
        public InvestmentState InvestmentState { get; set; }

        public InvestmentOption InvestmentOption { get; set; }

        public int SecondsDuration { get; set; }

        public int SecondsLeft { get; set; }
    }
}
