/*
 * Payload-free event; listeners receive nothing but its type.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class DeepScanEvent : GameEvent
    {
        
    }
}
