using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Marker event with no payload: a full-screen offer that hid the debug tools button is gone.
    /// </summary>
    public class ShowDebugToolsButtonEvent : GameEvent
    {
    }
}
