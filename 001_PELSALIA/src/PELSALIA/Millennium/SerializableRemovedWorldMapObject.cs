/*
 * Describes a removed world-map object in the inspector and converts it to a protobuf
 * RemovedWorldMapObject. Each conversion builds on the next lower one: the removed object wraps an
 * object position, and that wraps a region and a tile position copied from the TilePosition asset.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class SerializableRemovedWorldMapObject
    {
        public int                          Region;
        public SerializableTilePosition     TilePosition;
        public WodIdAsset                   ObjectId;
        public WorldMapObjectRemovalReason  RemovalReason;

        public WorldMapPosition ToWorldMapPosition()
        {
            return new WorldMapPosition
            {
                RegionId = Region,
                TilePosition = TilePosition.ToTilePosition()
            };
        }

        public WorldMapObjectPosition ToWorldMapObjectPosition()
        {
            return new WorldMapObjectPosition
            {
                ObjectId = ObjectId != null ? ObjectId.Id : 0,
                Position = ToWorldMapPosition()
            };
        }

        public RemovedWorldMapObject ToRemovedWorldMapObject()
        {
            return new RemovedWorldMapObject
            {
                WorldMapObjectPosition = ToWorldMapObjectPosition(),
                Reason = RemovalReason
            };
        }
    }
}
