/*
 * Data-free GameEvent; subscribers react to its type, not to any payload.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultWithdrawnInvestmentEvent : GameEvent
    {
    }
}
