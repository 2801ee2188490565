/*
 * GameEvent carrying a vault level and its VaultInvestmentData together; the setters are private,
 * so from outside the class Set is the only way to fill both, and it returns this for chaining.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Server
{
    public class ServerVaultUpdatedEvent : GameEvent
    {
        public int VaultLevel { get; private set; }
        public VaultInvestmentData VaultInvestment { get; private set; }

        public ServerVaultUpdatedEvent Set(int vaultLevel, VaultInvestmentData vaultInvestment)
        {
            VaultLevel = vaultLevel;
            VaultInvestment = vaultInvestment;
            return this;
        }
    }
}
