/*
 * Gives one treasure level and quality combination and its list of loot box reward entries, all
 * from optional JSON keys, so a missing list stays null.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [System.Serializable]
    public sealed class TreasureLevelsAndQualityWod : ItemWod
    {
        [JsonProperty("Level", Required = Required.Default)]
        public int Level;
        
        [JsonProperty("Quality", Required = Required.Default)]
        public int Quality;

        [JsonProperty("LootBoxRewards", Required = Required.Default)]
        public List<FinalItemReward> LootBoxRewards;
    }
}
