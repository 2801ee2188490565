/*
 * Event holding a single tile position as WorldMapCoordinates; Set assigns it and returns the same
 * instance for chaining.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.WorldMap;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class RevealScannedObjectEvent : GameEvent
    {
        public WorldMapCoordinates TilePosition { get; private set; }

        public RevealScannedObjectEvent Set(WorldMapCoordinates tilePosition)
        {
            TilePosition = tilePosition;
            return this;
        }
    }
}
