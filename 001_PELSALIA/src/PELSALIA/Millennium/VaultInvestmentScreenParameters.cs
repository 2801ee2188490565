/*
 * Screen parameters that carry the investment option the vault investment screen opens for. Set
 * returns the instance so it can be built inline.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultInvestmentScreenParameters : ScreenParameters
    {
        public InvestmentOption InvestmentOption { get; private set; }

        public VaultInvestmentScreenParameters Set(InvestmentOption investmentOption)
        {
            InvestmentOption = investmentOption;

            return this;
        }
    }
}
