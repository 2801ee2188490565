/*
 * GameEvent requesting a new investment with an amount and an InvestmentOption;
 * VaultNetworkHandler copies both into a VaultStartInvestmentCommand. Set fills them and returns
 * this.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultStartInvestmentEvent : GameEvent
    {
        public int InvestmentAmount { get; private set; }
        public InvestmentOption InvestmentOption { get; private set; }

        public VaultStartInvestmentEvent Set(int investmentAmount, InvestmentOption investmentOption)
        {
            InvestmentOption = investmentOption;
            InvestmentAmount = investmentAmount;
            return this;
        }
    }
}
