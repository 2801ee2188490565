/*
 * Holds two modifiers for a vein quality: a float loot box power modifier and a double resource
 * amount boost.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [System.Serializable]
    public class VeinQualityCharacteristics : ItemWod
    {
        [JsonProperty("LootBoxPowerModifier")]
        public float LootBoxPowerModifier;
        [JsonProperty("BoostAmountResource")]
        public double BoostAmountResource;
    }
}
