/*
 * Maps colors to world map object entries in a scriptable asset whose data uses JsonProperty keys.
 * Color lookups go through a dictionary built on first use, while ColorFromId scans the array.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "ScriptableObjects/Balancing/WorldMapObjectColorConfig")]
    public class WorldMapObjectColorConfig : JsonDataScriptable
    {
        public string Version;

        [JsonProperty("File status", Required = Required.Default)]
        public string FileStatus;

        [JsonProperty("WorldMapObjectColors", Required = Required.Always)]
        public WorldMapObjectColor[] WorldMapObjectColors;

        /// <summary>
        /// Built once on first access and never rebuilt, so later changes to WorldMapObjectColors
        /// are not seen; when two entries share a color, the later one wins.
        /// </summary>
        private Dictionary<Color, WorldMapObjectColor> _dictionary;
        private Dictionary<Color, WorldMapObjectColor> Dictionary
        {
            get
            {
                if (_dictionary == null)
                {
                    _dictionary = new Dictionary<Color, WorldMapObjectColor>();

                    for (var i = 0; i < WorldMapObjectColors.Length; ++i)
                    {
                        _dictionary[WorldMapObjectColors[i].Color] = WorldMapObjectColors[i];
                    }
                }

                return _dictionary;
            }
        }

        public WorldMapObjectColor GetWorldMapObjectColor(Color color)
        {
            WorldMapObjectColor worldMapObjectColor = null;

            // TryGetValue leaves the local null when the color is absent, so callers get null.
            Dictionary.TryGetValue(color, out worldMapObjectColor);

            return worldMapObjectColor;
        }

        public Color ColorFromId(int id)
        {
            // A linear search returns the first entry with the id; an unknown id gives magenta.
            var found = System.Array.Find(WorldMapObjectColors, color => color.Id == id);
            return found != null ? found.Color : Color.magenta;
        }

        public int IdFromColor(Color color)
        {
            var result = GetWorldMapObjectColor(color);
            // An unknown color gives id 0.
            return result != null ? result.Id : 0;
        }

        public WorldMapObjectType WorldMapObjectTypeFromColor(Color color)
        {
            var result = GetWorldMapObjectColor(color);
            return result != null ? result.WorldMapObjectType : WorldMapObjectType.Unknown;
        }

        public override bool IsAssetValid()
        {
            // Valid only with a non-null, non-empty color array.
            return WorldMapObjectColors != null && WorldMapObjectColors.Length > 0;
        }
    }
}
