/*
 * Carries no data; listeners react to the event type alone.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Server
{
    public class ServerVaultCollectedInvestmentEvent : GameEvent
    {
    }
}
