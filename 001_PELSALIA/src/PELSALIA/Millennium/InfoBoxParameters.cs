/*
 * The model handed to an info box. One Set overload describes a world map object with its type,
 * another describes a march, and a third attaches the prefab configuration. Each overload returns
 * this for chaining.
 */
namespace PELSALIA.Millennium
{
    using Com.Elroria.Millennium.Protobuf.Marches;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.Shared;
    
    public class InfoBoxParameters : ScreenParameters
    {
        public Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject WorldMapObject { get; private set; }
        public WorldMapObjectType WorldMapObjectType { get; private set; }
        public WorldMapCoordinates Coordinates { get; private set; }
        public March March { get; private set; }
        public InfoBoxPrefabs Prefabs;
        
        public InfoBoxParameters Set(
            Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject worldMapObject,
            WorldMapObjectType worldMapObjectType,
            WorldMapCoordinates coordinates)
        {
            // Each overload writes only its own fields. On a reused instance, a march Set leaves
            // an earlier WorldMapObject and type in place, and vice versa. Coordinates is the only
            // field both overloads overwrite.
            WorldMapObject = worldMapObject;
            WorldMapObjectType = worldMapObjectType;
            Coordinates = coordinates;
            return this;
        }
        
        public InfoBoxParameters Set(
            March march,
            WorldMapCoordinates coordinates)
        {
            March = march;
            Coordinates = coordinates;
            return this;
        }

        /// <summary>
        /// Prefabs is also a public field, so it can be assigned directly as well as through this
        /// method.
        /// </summary>
        public InfoBoxParameters Set(InfoBoxPrefabs prefabs)
        {
            Prefabs = prefabs;
            return this;
        }
    }
}
