/*
 * Sent by ScreenManager when a close leaves no screen to restore.
 */
namespace ElroRia.Moonshots.Shared
{
    public class LastScreenClosed : WidgetEvent
    {
    }
}
