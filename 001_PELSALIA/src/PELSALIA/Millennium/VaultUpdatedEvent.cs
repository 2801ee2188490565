/*
 * Data-free GameEvent, unlike ServerVaultUpdatedEvent, which carries a level and an investment.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultUpdatedEvent : GameEvent
    {
    }
}
