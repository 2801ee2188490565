/*
 * GameEvent carrying a started investment's VaultInvestmentData; Set stores it and returns this,
 * so construction and filling chain in one expression.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Server
{
    public class ServerVaultStartedInvestmentEvent : GameEvent
    {
        public VaultInvestmentData VaultInvestment { get; private set; }

        public ServerVaultStartedInvestmentEvent Set(VaultInvestmentData vaultInvestment)
        {
            VaultInvestment = vaultInvestment;
            return this;
        }
    }
}
