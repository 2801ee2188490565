/*
 * Event carrying one set of world map coordinates in WorldMapCoordiantes; Set stores them and
 * returns the event for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class ChangeWorldMapPositionEvent : GameEvent
    {
        public WorldMapCoordinates WorldMapCoordiantes { get; private set; }

        public ChangeWorldMapPositionEvent Set(WorldMapCoordinates worldMapCoordinates)
        {
            WorldMapCoordiantes = worldMapCoordinates;
            return this;
        }
    }
}
