/*
 * No data is attached; the event type itself is the notification.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class WorldMapCameraMovedEvent : GameEvent
    {
    }
}
