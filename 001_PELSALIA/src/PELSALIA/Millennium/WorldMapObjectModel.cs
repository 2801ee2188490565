/*
 * Wraps a world map protobuf object and, on every Set, records the current time from TimestampUtil
 * as UpdateTime. Set returns the same instance.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;
using WorldMapObject = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject;

namespace PELSALIA.Millennium
{
    public sealed class WorldMapObjectModel
    {
        public double UpdateTime { get; private set; }

        public WorldMapObject WorldMapObject { get; private set; }
        
        public WorldMapObjectModel Set(WorldMapObject worldMapObject)
        {
            WorldMapObject = worldMapObject;

            UpdateTime = TimestampUtil.CurrentTime;
            return this;
        }
    }
}
