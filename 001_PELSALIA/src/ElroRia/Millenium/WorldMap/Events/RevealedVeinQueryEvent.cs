/*
 * Event identifying one world map object by its long id; Set assigns it and returns the event.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class RevealedVeinQueryEvent : GameEvent
    {
        public long WorldMapObjectId { get; private set; }

        public RevealedVeinQueryEvent Set(long worldMapObjectId)
        {
            WorldMapObjectId = worldMapObjectId;
            return this;
        }
    }
}
