/*
 * Payload-free events sent by UiSceneVisibilityHelper when widgets first open or all close.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class AllWidgetsClosedEvent : GameEvent
    {
    }

    public class FirstWidgetOpenedEvent : GameEvent
    {
    }
}
