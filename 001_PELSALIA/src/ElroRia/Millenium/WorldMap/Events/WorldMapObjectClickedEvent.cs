/*
 * Event for a clicked world map object, carrying the object, its WorldMapObjectType and its
 * coordinates. It derives from WidgetEvent rather than GameEvent; Set assigns all three together
 * and returns the event for chaining.
 */
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class WorldMapObjectClickedEvent : WidgetEvent
    {
        public WorldMapObject WorldMapObject { get; private set; }
        public WorldMapObjectType WorldMapObjectType { get; private set; }
        public WorldMapCoordinates Coordinates { get; private set; }

        public WorldMapObjectClickedEvent Set(WorldMapObject worldMapObject, WorldMapObjectType worldMapObjectType, WorldMapCoordinates coordinates)
        {
            WorldMapObject = worldMapObject;
            WorldMapObjectType = worldMapObjectType;
            Coordinates = coordinates;
            return this;
        }
    }
}
