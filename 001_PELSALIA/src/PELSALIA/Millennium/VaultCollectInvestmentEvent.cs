/*
 * Data-free GameEvent; VaultNetworkHandler turns it into a VaultCollectInvestmentCommand.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultCollectInvestmentEvent : GameEvent
    {
    }
}
