using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Event to update player's inventory after receiving related messages from server.
    /// Note: This is an empty event with no attributes. It is used as an event to just drive the Marshall.
    /// </summary>
    public class UpdatePlayerInventoryEvent : GameEvent
    {
    }
}
