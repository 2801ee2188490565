namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Sent when the active dialog starts hiding, to hide the overlay behind it.
    /// </summary>
    public class HideOverlay : GameEvent
    {}
}
