/*
 * Game event with no data of its own, so its type alone is the signal to handlers.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Events
{
    public class QuestsUpdatedEvent : GameEvent
    {
    }
}
