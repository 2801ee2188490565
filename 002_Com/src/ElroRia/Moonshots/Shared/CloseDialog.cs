namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Asks the dialog manager to close the dialog with the given id, active or hidden.
    /// </summary>
    public class CloseDialog : WidgetEvent
    {}
}
