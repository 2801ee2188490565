/*
 * Holds prospecting balancing tables for rescan costs, vein level and quality characteristics,
 * probes, treasure levels and vein richness, as seven arrays each filled from a required JSON key.
 * IsAssetValid always returns true, so empty tables pass.
 */
using ElroRia.Millenium.WorldMap.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Balancing/ProspectingMetadata")]
    public class ProspectingMetadata : JsonDataScriptable, IBalancingDataContainer
    {
        [JsonProperty(PropertyName = "ReScanCosts", Required = Required.Always)]
        public ReScanCosts[] ReScanCosts;

        [JsonProperty(PropertyName = "VeinLevelCharacteristics", Required = Required.Always)]
        public VeinLevelCharacteristics[] VeinLevelCharacteristics;

        [JsonProperty(PropertyName = "VeinLevelsAndQualities", Required = Required.Always)]
        public VeinLevelAndQualityWod[] VeinLevelsAndQualities;

        [JsonProperty(PropertyName = "Probes", Required = Required.Always)]
        public ProbeWod[] Probes;

        [JsonProperty(PropertyName = "TreasureLevelsAndQualities", Required = Required.Always)]
        public TreasureLevelsAndQualityWod[] TreasureLevelsAndQualities;

        /// <summary>
        /// The key is the lower-camel richnessOfVeins while the field is VeinRichness; Newtonsoft
        /// matches the key exactly first and then case-insensitively.
        /// </summary>
        [JsonProperty(PropertyName = "richnessOfVeins", Required = Required.Always)]
        public VeinRichnessWod[] VeinRichness;

        [JsonProperty(PropertyName = "VeinQualityCharacteristics", Required = Required.Always)]
        public VeinQualityCharacteristics[] VeinQualityCharacteristics;

        public override bool IsAssetValid() => true;
    }
}
