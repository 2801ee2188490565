/*
 * Event that ScreenManager handles exactly like CloseAllScreens, closing every screen.
 */
namespace ElroRia.Moonshots.Shared
{
    public class CloseAllScreensWithoutTransition : WidgetEvent
    {
    }
}
