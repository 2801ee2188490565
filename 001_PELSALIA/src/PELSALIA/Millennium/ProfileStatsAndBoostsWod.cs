using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public enum ProfileStatsAndBoostType
    {
        PlayerStatsAndBoosts
    }
    
    public enum ActionOnTargetStat
    {
        Boost
    }

    /// <summary>
    /// Category and Visibility are Required.Always, so Json.NET throws when either is missing; the
    /// other fields may be absent.
    /// </summary>
    [System.Serializable]
    public class ProfileStatsAndBoostsWod : ItemWod
    {
        [JsonProperty(PropertyName = "Type")]
        [SerializeField]
        public ProfileStatsAndBoostType Type;

        [JsonProperty(PropertyName = "Category", Required = Required.Always)]
        [SerializeField]
        public string Category;

        [JsonProperty(PropertyName = "Format")]
        [SerializeField]
        public string Format;

        /// <summary>
        /// Boost is the only value and the enum's zero, so a missing value reads as Boost.
        /// </summary>
        [JsonProperty(PropertyName = "ActionOnTargetStat")]
        [SerializeField]
        public ActionOnTargetStat ActionOnTargetStat;

        [JsonProperty(PropertyName = "Visibility", Required = Required.Always)]
        [SerializeField]
        public bool Visibility;
        
        [JsonProperty(PropertyName = "TargetStats", Required = Required.Default)]
        [SerializeField]
        public List<TargetWod> TargetStats;
        
        [JsonProperty(PropertyName = "Indentation", Required = Required.Default)]
        [SerializeField]
        public string Indentation;
    }

    [System.Serializable]
    public class StatAndBoostDisplayInfo
    {
        [JsonProperty(PropertyName = "Format")]
        [SerializeField]
        public string Format;

        [JsonProperty(PropertyName = "ActionOnTargetStat")]
        [SerializeField]
        public ActionOnTargetStat ActionOnTargetStat;
    }
}
