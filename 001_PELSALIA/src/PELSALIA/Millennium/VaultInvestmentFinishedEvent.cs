/*
 * GameEvent carrying a finished investment's VaultInvestmentData; Set stores the reference and
 * returns this, so creation and filling chain.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultInvestmentFinishedEvent : GameEvent
    {
        public VaultInvestmentData VaultInvestment { get; private set; }

        public VaultInvestmentFinishedEvent Set(VaultInvestmentData vaultInvestment)
        {
            VaultInvestment = vaultInvestment;
            return this;
        }
    }
}
