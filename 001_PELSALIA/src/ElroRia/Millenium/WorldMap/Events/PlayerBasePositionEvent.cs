/*
 * Carries no fields; subscribers react to the event type alone.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class PlayerBasePositionEvent : GameEvent
    {
        
    }
}
