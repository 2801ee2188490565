/*
 * Defines the JSON shape of a loot box content entry, which links a loot box id to an item id with
 * a maximum quantity and a nested power range.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [System.Serializable]
    public sealed class LootBoxPowerRequired
    {
        /// <summary>
        /// These fields have no JsonProperty attributes, so Json.NET matches them by field name,
        /// and both stay 0 when absent.
        /// </summary>
        public int MinPower = 0;
        public int MaxPower = 0;
    }
    
    [System.Serializable]
    public sealed class LootBoxContents : ItemWod
    {
        [JsonProperty("TargetLootBoxWodId", Required = Required.Default)]
        public int TargetLootBoxWodId;
        
        [JsonProperty("ItemWodId", Required = Required.Default)]
        public int ItemWodId;

        [JsonProperty("MaxQuantity", Required = Required.Default)]
        public int MaxQuantity;
        
        [JsonProperty("LootBoxPowerRequired", Required = Required.Default)]
        public LootBoxPowerRequired LootBoxPowerRequired;
    }
}
