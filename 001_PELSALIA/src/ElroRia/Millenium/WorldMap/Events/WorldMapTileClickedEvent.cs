/*
 * Event for a tile click carrying coordinates, an object type and a world map object. Its Set
 * takes the coordinates first, whereas WorldMapObjectClickedEvent.Set takes them last; Set assigns
 * all three and returns the event.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class WorldMapTileClickedEvent : GameEvent
    {
        public WorldMapObjectType WorldMapObjectType { get; private set; }
        public WorldMapObject WorldMapObject { get; private set; }
        public WorldMapCoordinates Coordinates { get; private set; }
        
        public WorldMapTileClickedEvent Set(WorldMapCoordinates coordinates, WorldMapObjectType worldMapObjectType, WorldMapObject worldMapObject)
        {
            WorldMapObjectType = worldMapObjectType;
            WorldMapObject = worldMapObject;
            Coordinates = coordinates;
            return this;
        }
    }
}
