/*
 * Region asset holding its size and two serialized tile layers, obstacles and design. On first
 * lookup, each layer is turned into a dictionary keyed by tile Index and kept for later calls.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.WorldMap.Data;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.WorldMap
{
    [CreateAssetMenu(fileName = "RegionData", menuName = "ScriptableObjects/RegionData")]
    public class RegionData : ScriptableObject
    {
        public int Width;
        public int Height;

        [HideInInspector] 
        [SerializeField]
        [FormerlySerializedAs("ObstacleLayers")]
        private TileObstacleData[] _obstacleLayers = new TileObstacleData[0];
        /// <summary>
        /// Unity does not serialize this field; it stays null until the first lookup.
        /// </summary>
        private Dictionary<int, TileObstacleData> _obstacleMap;

        [HideInInspector]
        public TileData[] DesignLayer = new TileData[0];
        private Dictionary<int, TileData> _designLayerMap;

        /// <summary>
        /// The argument is matched against each tile's Index, not its TileId; returns null when no
        /// tile has that Index.
        /// </summary>
        public TileObstacleData GetTileObstacleData(int tileId)
        {
            Dictionary<int, TileObstacleData> obstacleMap = GetObstacleMap();
            obstacleMap.TryGetValue(tileId, out TileObstacleData data);
            return data;
        }
        
        public TileData GetDesignLayerByTileId(int tileId)
        {
            Dictionary<int, TileData> map = GetDesignLayerMap();
            map.TryGetValue(tileId, out TileData data);
            return data;
        }
        
        private Dictionary<int, TileData> GetDesignLayerMap()
        {
            if (_designLayerMap == null)
            {
                // Built once; a duplicate Index in DesignLayer makes Dictionary.Add throw.
                _designLayerMap = new Dictionary<int, TileData>(DesignLayer.Length);
                for (int i = 0; i < DesignLayer.Length; i++)
                {
                    TileData tile = DesignLayer[i];
                    _designLayerMap.Add(tile.Index, tile);
                }
            }

            return _designLayerMap;
        }
        
        private Dictionary<int, TileObstacleData> GetObstacleMap()
        {
            if (_obstacleMap == null)
            {
                _obstacleMap = new Dictionary<int, TileObstacleData>(_obstacleLayers.Length);
                for (int i = 0; i < _obstacleLayers.Length; i++)
                {
                    TileObstacleData tile = _obstacleLayers[i];
                    _obstacleMap.Add(tile.Index, tile);
                }
                // After the map is built, the serialized array is emptied. Later reads of the
                // array see no tiles, and only the map holds the data.
                _obstacleLayers = new TileObstacleData[0];
            }

            return _obstacleMap;
        }
    }
}
