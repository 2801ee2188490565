/*
 * Metadata rule tying a building-level id to a list of army-size thresholds, each paired with a
 * unit cost modifier. Every key is Required.Always, so a missing key makes Newtonsoft.Json throw
 * while loading.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class UpkeepScalingRuleWod : ItemWod
    {
        [JsonProperty(PropertyName = "TargetBuildingLevelWodId", Required = Required.Always)]
        public int TargetBuildingLevelWodId;
        /// <summary>
        /// Nothing in these types checks the order of the thresholds or the spacing between them.
        /// </summary>
        [JsonProperty(PropertyName = "ArmySizeCostModifiers", Required = Required.Always)]
        public List<ArmySizeCostModifier> ArmySizeCostModifiers;
    }

    [System.Serializable]
    public class ArmySizeCostModifier
    {
        /// <summary>
        /// The threshold is a long and the modifier a double, read exactly as stored in the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "ArmySizeThreshold", Required = Required.Always)]
        public long ArmySizeThreshold;
        [JsonProperty(PropertyName = "UnitCostModifier", Required = Required.Always)]
        public double UnitCostModifier;
    }
}
