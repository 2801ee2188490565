/*
 * Event with no payload; raising its type is the whole message.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.WorldMap.Events
{
    public class GetWorldMapBookmarksEvent : GameEvent
    {
        
    }
}
