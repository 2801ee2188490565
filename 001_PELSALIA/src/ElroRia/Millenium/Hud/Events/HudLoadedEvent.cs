/*
 * An empty game event with no data; receivers react to its type alone.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Events
{
    public class HudLoadedEvent : GameEvent
    {

    }
}
