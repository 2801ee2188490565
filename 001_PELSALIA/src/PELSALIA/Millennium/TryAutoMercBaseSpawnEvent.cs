/*
 * No payload is defined; the event type alone is the signal.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class TryAutoMercBaseSpawnEvent : GameEvent
    {

    }
}
