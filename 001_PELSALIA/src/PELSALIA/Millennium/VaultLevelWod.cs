/*
 * Balancing entry for one vault level, filled by both JSON deserialization and Unity
 * serialization.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class VaultLevelWod : ItemWod
    {
        /// <summary>
        /// With Required.Always, Json.NET deserialization throws when any of these three keys is
        /// missing.
        /// </summary>
        [SerializeField]
        [JsonProperty(PropertyName = "Abilities", Required = Required.Always)]
        public List<QuantityItemWod> Abilities;
        [SerializeField]
        [JsonProperty(PropertyName = "Level", Required = Required.Always)]
        public int Level;
        [SerializeField]
        [JsonProperty(PropertyName = "MinimumOfferPriceIdToUnlockBuildingLevel", Required = Required.Always)]
        public int MinimumOfferPriceIdToUnlockBuildingLevel;
    }
}
