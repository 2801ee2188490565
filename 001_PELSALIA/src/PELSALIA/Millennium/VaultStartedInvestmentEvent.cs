/*
 * GameEvent carrying a started investment's VaultInvestmentData; Set stores it and returns this so
 * creation and filling chain.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultStartedInvestmentEvent : GameEvent
    {
        public VaultInvestmentData VaultInvestment { get; private set; }

        public VaultStartedInvestmentEvent Set(VaultInvestmentData vaultInvestment)
        {
            VaultInvestment = vaultInvestment;
            return this;
        }
    }
}
