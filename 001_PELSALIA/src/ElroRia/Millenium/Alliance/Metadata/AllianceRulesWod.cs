/*
 * Alliance rules read from JSON: the cost list for creating a second alliance and a reward list.
 */
using System.Collections.Generic;

using ElroRia.Millenium.Balancing.Metadata;

using ElroRia.Moonshots.Shared;

using Newtonsoft.Json;

using UnityEngine;

namespace ElroRia.Millenium.Alliance.Metadata
{
    [System.Serializable]
    public class AllianceRulesWod : ItemWod
    {
        /// <summary>
        /// The JSON key is plural while the field is singular; with NullValueHandling.Ignore a JSON
        /// null leaves the field at its default, which is null.
        /// </summary>
        [JsonProperty(PropertyName = "SecondAllianceCreationCosts", NullValueHandling = NullValueHandling.Ignore)]
        [SerializeField]
        public List<QuantityItemByTypeWod> SecondAllianceCreationCost;

        [JsonProperty(PropertyName = "Rewards", NullValueHandling = NullValueHandling.Ignore)]
        [SerializeField]
        public List<QuantityItemWod> Rewards;
    }

}
