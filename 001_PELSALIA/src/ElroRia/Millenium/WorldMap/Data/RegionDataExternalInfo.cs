/*
 * Serializable tile records ordered by Index, an obstacle variant that adds a colour tile id, and
 * the id, type and level range of a world map asset.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Data
{
    [Serializable]
    public class TileData : IComparable<TileData>
    {
        public int TileId;
        public int Index;

        public TileData(int tileId, int index)
        {
            TileId = tileId;
            Index = index;
        }

        /// <summary>
        /// Orders by Index through subtraction, so Index 3 against 7 gives -4; any tile sorts after
        /// null.
        /// </summary>
        public int CompareTo(TileData other)
        {
            if (other == null) return 1;
            return Index - other.Index;
        }
    }

    [Serializable]
    public class TileObstacleData : TileData, IComparable<TileObstacleData>
    {
        public int ColorTileId;

        /// <summary>
        /// ColorTileId defaults to 0 when it is not given.
        /// </summary>
        public TileObstacleData(int tileId, int index, int colorTileId = 0) : base(tileId, index)
        {
            ColorTileId = colorTileId;
        }

        public int CompareTo(TileObstacleData other)
        {
            return base.CompareTo(other);
        }
    }
    
    [Serializable]
    public class WorldMapAssetProperties
    {
        public WodIdAsset WodId;
        public WorldMapAssetType Type;
        public int MinLevel = 1;
        public int MaxLevel = 1;
    }
}
