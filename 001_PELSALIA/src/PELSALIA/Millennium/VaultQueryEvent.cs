/*
 * Data-free GameEvent; VaultNetworkHandler answers it by sending a VaultQueryCommand.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultQueryEvent : GameEvent
    {
    }
}
