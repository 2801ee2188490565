/*
 * Configuration item that lists the target ids a stat applies to.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millenium.Balancing.Metadata
{
    [Serializable]
    public sealed class StatWod : ItemWod
    {
        [JsonProperty(PropertyName = "TargetStats")]
        [SerializeField]
        public List<TargetWod> TargetStats;
    }
}
