/*
 * Signal-only event that defines no data beyond its GameEvent base.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class ProspectingObjectsUpdatedEvent : GameEvent
    {
        
    }
}
