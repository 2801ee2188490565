/*
 * Describes one reward entry loaded from JSON: a target id, a chance, an item count and a total
 * power. Every key is optional, so an absent key leaves its field at zero.
 */
using System;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [Serializable]
    public sealed class FinalItemReward
    {
        [JsonProperty("TargetWodId", Required = Required.Default)]
        public int TargetWodId;

        [JsonProperty("Chance", Required = Required.Default)]
        public float Chance;

        [JsonProperty("NumberOfItems", Required = Required.Default)]
        public int NumberOfItems;

        [JsonProperty("TotalPowerOfItems", Required = Required.Default)]
        public int TotalPowerOfItems;
    }
}
