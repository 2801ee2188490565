/*
 * Holds world-map balancing data deserialized from JSON: object characteristics, synergy scalings,
 * rally durations, scouting costs and merc bases. Several JSON keys differ from the field names,
 * such as "Rallies" for RallyDurations and "mercBases" for MercBases.
 */
using System;
using System.Collections;
using System.Linq;
using ElroRia.Millennium;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.WorldMap.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Balancing/WorldmapObjects")]
    public class WorldmapObjectsMetaData : JsonDataScriptable, IBalancingDataContainer
    {
        [JsonProperty(PropertyName = "WorldMapObjectCharacteristics", Required = Required.Always)]
        public ItemWod[] WorldMapObjects;

        [JsonProperty(PropertyName = "SynergyScalings", Required = Required.Always)]
        public SynergyScalingWod[] SynergyScalings;

        [JsonProperty(PropertyName = "Rallies", Required = Required.Always)]
        public RallyDurationWod[] RallyDurations;

        [JsonProperty(PropertyName = "ScoutingCosts", Required = Required.Always)]
        public ScoutingCost[] ScoutingCosts;

        [JsonProperty(PropertyName = "mercBases", Required = Required.Always)]
        public MercBase[] MercBases;

        public override bool IsAssetValid()
        {
            // The asset is valid only when all five arrays are non-null and non-empty. Checking
            // stops at the first one that fails.
            return IsListValid(WorldMapObjects) &&
            IsListValid(SynergyScalings) &&
            IsListValid(RallyDurations) &&
            IsListValid(ScoutingCosts) &&
            IsListValid(MercBases);
        }

        /// <summary>
        /// Arrays implement ICollection, so each array can be passed here directly.
        /// </summary>
        private static bool IsListValid(ICollection list)
        {
            if (list == null || list.Count <= 0)
                return false;

            return true;
        }
    }
}
