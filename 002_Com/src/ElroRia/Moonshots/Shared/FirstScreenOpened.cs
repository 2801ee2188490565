/*
 * Sent by ScreenManager with the widget id when a screen loads while none is active.
 */
namespace ElroRia.Moonshots.Shared
{
    public class FirstScreenOpened : WidgetEvent
    {
    }
}
