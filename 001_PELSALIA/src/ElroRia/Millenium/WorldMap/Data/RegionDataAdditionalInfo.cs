/*
 * Asset holding a region's name and a list of obstacle tiles hidden from the inspector. An
 * EditorButton attribute on _debugCount names DebugListCount, which logs the list's size, or a
 * message asking for the list to be loaded from Tiled when it is empty.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Data
{
    [CreateAssetMenu(fileName = "RegionDataExternalInfo", menuName = "ScriptableObjects/RegionDataAdditionalInfo")]
    public class RegionDataAdditionalInfo : ScriptableObject
    {
        public string RegionName;
        
        [HideInInspector] public List<TileObstacleData> ObstacleTiledVisualization = new List<TileObstacleData>();

        [EditorButton(nameof(DebugListCount))]
        public string _debugCount;

        private void DebugListCount()
        {
            if (ObstacleTiledVisualization.Count > 0)
            {
                Debug.Log(ObstacleTiledVisualization.Count);
            }
            else
            {
                Debug.Log("List is empty load it from Tiled first");
                    
            }
        }
        
    }
}
