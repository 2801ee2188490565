/*
 * Describes the world grid as regions made of quadrants made of tiles, and loads each region's
 * RegionData on demand. GetRegionId maps a global tile position to a row-major region number.
 * GetRegionData returns a cached region, or starts a single asynchronous load and returns a shared
 * empty RegionData until that load finishes.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.WorldMap.Data;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
    [CreateAssetMenu(fileName = "WorldMapData", menuName = "ScriptableObjects/WorldMapData")]
    public class WorldMapData : ScriptableObject, IPrepareAssetCallbackReceiver
    {
        public ColorTileIds ColorTileIds;

        public RegionMapData RegionConfiguration = new RegionMapData();

        /// <summary>
        /// With the defaults, a region is 3 × 256 = 768 tiles wide, and the world is 4 × 768 = 3072
        /// tiles wide and 5 × 768 = 3840 tiles high.
        /// </summary>
        public int WidthInTiles => RegionsX * RegionConfiguration.WidthInTiles;
        public int HeightInTiles => RegionsY * RegionConfiguration.HeightInTiles;

        public int RegionsX = 4;
        public int RegionsY = 5;

        [System.Serializable]
        public class RegionMapData
        {
            public int MaxPopulation = 25000;
            public int PreferredPopulation = 10000;

            public QuadrantMapData QuadrantConfiguration = new QuadrantMapData();

            public int QuadrantsX = 3;
            public int QuadrantsY = 3;

            public int WidthInTiles => QuadrantsX * QuadrantConfiguration.TilesX;
            public int HeightInTiles => QuadrantsY * QuadrantConfiguration.TilesY;
            /// <summary>
            /// Integer division gives 256 / 4 = 64 tiles; a SpaceportCount of 0 throws.
            /// </summary>
            public int SpaceportDistance => QuadrantConfiguration.TilesX / QuadrantConfiguration.SpaceportCount;

            [System.Serializable]
            public class QuadrantMapData
            {
                public int TilesX = 256;
                public int TilesY = 256;
                public int SpaceportCount = 4;
            }
        }

        public int GetRegionId(int globalX, int globalY)
        {
            // Example with the defaults: (1000, 2000) wraps to itself, 1000 / 768 = 1 and 2000 /
            // 768 = 2, so the id is 1 + 2 × 4 = 9.
            int xFromBordersInTiles = globalX % WidthInTiles;
            int yFromBordersInTiles = globalY % HeightInTiles;
            int x = xFromBordersInTiles / RegionConfiguration.WidthInTiles;
            int y = yFromBordersInTiles / RegionConfiguration.HeightInTiles;
            int regionId = x + (y * RegionsX);
            return regionId;
        }

        [SerializeField] private AssetReference[] _regionsReferences = new AssetReference[0];
        private Dictionary<int, RegionData> _regionsData = new Dictionary<int, RegionData>();
        private Dictionary<int, bool> _regionsDataDownloading = new Dictionary<int, bool>();
        private RegionData _emptyRegionData;
        
        public RegionData GetRegionData(int index)
        {
            // Wraps the index by the reference count, so index 21 with 20 references loads region
            // 1.
            index %= _regionsReferences.Length;
            if (_regionsData.TryGetValue(index, out RegionData regionData))
            {
                return regionData;
            }
            
            // The flag stays set, so repeated calls before the load completes start no second
            // load.
            if (!_regionsDataDownloading.ContainsKey(index))
            {
                _regionsDataDownloading[index] = true;
                Moonshots.Shared.Systems.Get<AssetBundlesSystem>().LoadAssetAsync<RegionData>(_regionsReferences[index])
                .Then(loaded => _regionsData[index] = loaded);
            }

            // The placeholder has zero size and empty layers, so its tile lookups return null.
            if (_emptyRegionData == null)
            {
                _emptyRegionData = ScriptableObject.CreateInstance<RegionData>();
            }

            return _emptyRegionData;
        }
        
        /// <summary>
        /// Returns true only when exactly 20 references are set, which matches the default 4 × 5
        /// regions.
        /// </summary>
        public bool OnPrepareAsset() => _regionsReferences.Length == 20;
        
    }
}
