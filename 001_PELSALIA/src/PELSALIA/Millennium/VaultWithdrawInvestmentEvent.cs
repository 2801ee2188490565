/*
 * Data-free GameEvent; VaultNetworkHandler turns it into a VaultWithdrawInvestmentCommand.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultWithdrawInvestmentEvent : GameEvent
    {
    }
}
