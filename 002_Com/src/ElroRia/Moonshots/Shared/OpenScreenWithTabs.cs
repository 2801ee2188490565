/*
 * Event carrying a widget id, tab screen parameters and an open id. Unlike OpenScreen, OpenId has
 * no initializer, so it reads 0 until Set runs, and Set defaults it to -1.
 */
namespace ElroRia.Moonshots.Shared
{
    public class OpenScreenWithTabs : WidgetEvent
    {
        // properties
        public ScreenWithTabsParameters Parameters { get; private set; }

        public int OpenId { get; private set; }

        public OpenScreenWithTabs Set(string widgetId, ScreenWithTabsParameters parameters, int openId = -1)
        {
            base.Set(widgetId);
            Parameters = parameters;
            OpenId = openId;

            return this;
        }
    }
}
