/*
 * Data-free GameEvent; subscribers tell it apart by type only.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Server
{
    public class ServerVaultWithdrawnInvestmentEvent : GameEvent
    {
    }
}
