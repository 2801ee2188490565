/*
 * Event asking ScreenManager to open a screen by widget id with its parameters; an OpenId of -1
 * means no specific id, so any active screen with that widget id counts as a repeat.
 */
namespace ElroRia.Moonshots.Shared
{
    public class OpenScreen : WidgetEvent
    {
        // properties
        public ScreenParameters Parameters { get; private set; }

        public int OpenId { get; private set; } = -1;

        public OpenScreen Set(string widgetId, ScreenParameters parameters, int openId = -1)
        {
            Set(widgetId);
            Parameters = parameters;
            OpenId = openId;

            return this;
        }
    }
}
