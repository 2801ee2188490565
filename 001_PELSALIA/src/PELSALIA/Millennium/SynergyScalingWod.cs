/*
 * Defines how a march stat scales with the number of units of one class: each threshold pairs a
 * unit count with a boost value. All keys are optional, so a missing threshold list stays null.
 */
using System.Collections.Generic;
using UnityEngine;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public sealed class SynergyScalingWod : ItemWod
    {
        [JsonProperty("TargetActiveMarchStatWodId", Required = Required.Default)]
        [SerializeField]
        public int TargetActiveMarchStatWodId;

        [JsonProperty("UnitClassWodId", Required = Required.Default)]
        [SerializeField]
        public int UnitClassWodId;

        [JsonProperty("SynergyThresholds", Required = Required.Default)]
        [SerializeField]
        public List<SynergyThresholdWod> SynergyThresholds;
    }
    
    /// <summary>
    /// Plain holder of a long unit count and a double boost; it does not derive from ItemWod.
    /// </summary>
    [System.Serializable]
    public sealed class SynergyThresholdWod
    {
        [JsonProperty("AmountOfUnits", Required = Required.Default)]
        [SerializeField]
        public long AmountOfUnits;

        [JsonProperty("Boost", Required = Required.Default)]
        [SerializeField]
        public double Boost;
    }
}
