/*
 * Describes one vein level and quality combination: ids of the level and quality entries, the
 * numeric level and quality, discovery difficulty, an extraction rate coefficient and material
 * rewards from trigger points.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [System.Serializable]
    public sealed class VeinLevelAndQualityWod : ItemWod
    {
        [JsonProperty("TargetVeinLevelsWodId", Required = Required.Default)]
        public int LevelWodID;

        [JsonProperty("TargetVeinQualitiesWodId", Required = Required.Default)]
        public int QualityWodID;

        [JsonProperty("Level", Required = Required.Default)]
        public int Level;

        [JsonProperty("Quality", Required = Required.Default)]
        public int Quality;

        [JsonProperty("DifficultyToDiscover")]
        public int DifficultyToDiscover;
        
        [JsonProperty("UnobtainiumExtractionRateCoef")] public float UnobtainiumExtractionRateCoef;

        [JsonProperty("MaterialItemsFromTriggerPoints", Required = Required.Default)]
        public List<FinalItemReward> MaterialItemsFromTriggerPoints;
        
        /// <summary>
        /// Builds a placeholder whose inherited _name is "Unknown" and whose other fields keep
        /// their defaults, so its reward list is null.
        /// </summary>
        public static VeinLevelAndQualityWod UnknownWod()
        {
            return new VeinLevelAndQualityWod { _name = "Unknown" };
        }

    }
}
