/*
 * GameEvent carrying the vault level to spawn; Set stores it and returns this for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class SpawnVaultEvent : GameEvent
    {
        public int VaultLevel{ get; private set; }

        public SpawnVaultEvent Set(int vaultLevel)
        {
            VaultLevel = vaultLevel;
            return this;
        }
    }
}
