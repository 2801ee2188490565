/*
 * Serializable balancing entry for profile stats and boosts, read from JSON by Newtonsoft
 * attributes and also serialized by Unity. It adds type, category, format, an action on target
 * stats, visibility, target stats and indentation to ItemWod. StatAndBoostDisplayInfo holds just
 * the format and action fields under the same JSON names.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class ProfileStatsAndBoostsWod : ItemWod
    {
        [JsonProperty(PropertyName = "Type")]
        [SerializeField]
        public ProfileStatsAndBoostType Type;

        /// <summary>
        /// Required.Always makes Json.NET throw during deserialization when Category is missing or
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "Category", Required = Required.Always)]
        [SerializeField]
        public string Category;

        [JsonProperty(PropertyName = "Format")]
        [SerializeField]
        public string Format;

        [JsonProperty(PropertyName = "ActionOnTargetStat")]
        [SerializeField]
        public ActionOnTargetStat ActionOnTargetStat;

        /// <summary>
        /// Also Required.Always, so every entry must state its visibility explicitly.
        /// </summary>
        [JsonProperty(PropertyName = "Visibility", Required = Required.Always)]
        [SerializeField]
        public bool Visibility;
        
        /// <summary>
        /// Required.Default lets TargetStats be absent, leaving the list null.
        /// </summary>
        [JsonProperty(PropertyName = "TargetStats", Required = Required.Default)]
        [SerializeField]
        public List<TargetWod> TargetStats;
        
        [JsonProperty(PropertyName = "Indentation", Required = Required.Default)]
        [SerializeField]
        public string Indentation;
    }

    /// <summary>
    /// Shares the Format and ActionOnTargetStat JSON names with ProfileStatsAndBoostsWod, so the
    /// same keys map onto this smaller type.
    /// </summary>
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
