/*
 * Data-free GameEvent whose type alone tells listeners what happened.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultCollectedInvestmentEvent : GameEvent
    {
    }
}
