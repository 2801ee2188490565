namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Asks the dialog manager to close every dialog, hidden ones first.
    /// </summary>
    public class CloseAllDialogs : GameEvent
    {}
}
