/*
 * Data record for a profile stat or boost, filled from JSON through Newtonsoft and also
 * serializable by Unity. Newtonsoft rejects any JSON that lacks Category, Format, TargetStatType
 * or Visibility, or that gives any of them a null value. Type and TargetStats may be absent, and
 * they then keep their defaults.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;
using Newtonsoft.Json;

namespace ElroRia.Moonshots.Millenium.PlayerProfile.Metadata {
    [System.Serializable]
    public class ProfileStatsAndBoostsWod : ItemWod {
        /// <summary>
        /// No Required setting is given, so a missing Type leaves the enum at its default value.
        /// </summary>
        [JsonProperty(PropertyName = "Type")]
        [SerializeField]
        public ProfileStatsAndBoostType Type;
        [JsonProperty(PropertyName = "Category", Required = Required.Always)]
        [SerializeField]
        public string Category;
        [JsonProperty(PropertyName = "Format", Required = Required.Always)]
        [SerializeField]
        public ProfileStatsAndBoostFormat Format;
        [JsonProperty(PropertyName = "TargetStatType", Required = Required.Always)]
        [SerializeField]
        public ProfileStatsAndBoostTargetStatType TargetStatType;
        [JsonProperty(PropertyName = "Visibility", Required = Required.Always)]
        [SerializeField]
        public bool Visibility;
        /// <summary>
        /// Optional. When the key is absent the list stays null, not empty.
        /// </summary>
        [JsonProperty(PropertyName = "TargetStats", Required = Required.Default)]
        [SerializeField]
        public List<TargetWod> TargetStats;
    }
}
