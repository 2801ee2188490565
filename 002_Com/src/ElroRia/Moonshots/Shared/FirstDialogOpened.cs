namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Sent when a dialog is shown while no dialog was open.
    /// </summary>
    public class FirstDialogOpened : WidgetEvent
    {}
}
