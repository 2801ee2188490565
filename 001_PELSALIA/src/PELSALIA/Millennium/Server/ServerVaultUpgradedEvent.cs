/*
 * GameEvent carrying only the new vault level; Set stores it and returns this for chaining.
 */
using PELSALIA.Millennium.Server;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Server
{
    public class ServerVaultUpgradedEvent : GameEvent
    {
        public int VaultLevel { get; private set; }

        public ServerVaultUpgradedEvent Set(int vaultLevel)
        {
            VaultLevel = vaultLevel;
            return this;
        }
    }
}
