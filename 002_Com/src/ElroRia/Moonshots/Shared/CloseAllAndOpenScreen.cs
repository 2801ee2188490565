/*
 * OpenScreen variant; ScreenManager closes every open screen before loading this one, and Set
 * returns the derived type for chaining.
 */
namespace ElroRia.Moonshots.Shared
{
    public class CloseAllAndOpenScreen : OpenScreen
    {
        new public CloseAllAndOpenScreen Set(string widgetId, ScreenParameters parameters, int openId = -1)
        {
            base.Set(widgetId, parameters, openId);

            return this;
        }
    }
}
