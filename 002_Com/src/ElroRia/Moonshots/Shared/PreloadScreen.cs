/*
 * Event carrying a screen widget id and its parameters for preloading; unlike OpenScreen it has no
 * open id.
 */
namespace ElroRia.Moonshots.Shared
{
    public class PreloadScreen : WidgetEvent
    {
        // properties
        public ScreenParameters Parameters { get; private set; }

        public PreloadScreen Set(string widgetId, ScreenParameters parameters)
        {
            Set(widgetId);
            Parameters = parameters;

            return this;
        }
    }
}
