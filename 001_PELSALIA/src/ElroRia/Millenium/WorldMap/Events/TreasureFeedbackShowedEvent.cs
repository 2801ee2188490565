/*
 * Event with an empty body; its type is its message.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class TreasureFeedbackShowedEvent : GameEvent
    {

    }
}
