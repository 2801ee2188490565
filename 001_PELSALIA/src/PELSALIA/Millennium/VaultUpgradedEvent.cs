/*
 * GameEvent carrying the upgraded vault level; Set stores it and returns this for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultUpgradedEvent : GameEvent
    {
        public int VaultLevel { get; private set; }

        public VaultUpgradedEvent Set(int vaultLevel)
        {
            VaultLevel = vaultLevel;
            return this;
        }
    }
}
