/*
 * Stores the minimum and maximum resource amounts for veins of one level, as longs, plus that
 * level's final item rewards; missing JSON keys leave zero or null.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [System.Serializable]
    public sealed class VeinLevelCharacteristics : ItemWod
    {
        [JsonProperty("MinimumAmountResourceInVeins")]
        public long MinimumAmountResourceInVeins;
        [JsonProperty("MaximumAmountResourceInVeins")]
        public long MaximumAmountResourceInVeins;
        [JsonProperty("FinalItemRewards")]
        public List<FinalItemReward> FinalItemRewards;
    }
}
