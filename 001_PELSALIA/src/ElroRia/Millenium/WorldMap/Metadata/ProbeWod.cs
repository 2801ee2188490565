/*
 * Carries four integer boost values read from JSON: level and quality boosts for revealed
 * treasures and for revealed veins. Every key is optional, so a missing one means a boost of 0.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [System.Serializable]
    public sealed class ProbeWod : ItemWod
    {
        [JsonProperty("RevealedTreasureLevelBoost", Required = Required.Default)]
        public int RevealedTreasureLevelBoost;

        [JsonProperty("RevealedTreasureQualityBoost", Required = Required.Default)]
        public int RevealedTreasureQualityBoost;

        [JsonProperty("RevealedVeinLevelBoost", Required = Required.Default)]
        public int RevealedVeinLevelBoost;

        [JsonProperty("RevealedVeinQualityBoost", Required = Required.Default)]
        public int RevealedVeinQualityBoost;
    }
}
