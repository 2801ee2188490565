namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Asks the dialog manager to close the active dialog.
    /// </summary>
    public class CloseActiveDialog : GameEvent
    {}
}
