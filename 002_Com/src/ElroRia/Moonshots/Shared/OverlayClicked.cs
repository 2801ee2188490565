namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Sent when the overlay behind the dialogs is clicked.
    /// </summary>
    public class OverlayClicked : GameEvent
    {}
}
