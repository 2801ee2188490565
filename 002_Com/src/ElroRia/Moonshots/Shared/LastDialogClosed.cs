namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Sent when the last dialog has closed and no request is waiting.
    /// </summary>
    public class LastDialogClosed : WidgetEvent
    {}
}
