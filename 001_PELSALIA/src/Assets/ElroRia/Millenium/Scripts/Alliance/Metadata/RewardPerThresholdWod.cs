/*
 * One reward step read from JSON; Json.NET fails deserialization when either Threshold or Quantity
 * is missing.
 */
using Newtonsoft.Json;

using UnityEngine;
using ElroRia.Millenium.Balancing.Metadata;

namespace Assets.ElroRia.Millenium.Scripts.Alliance.Metadata
{
    [System.Serializable]
    public class RewardPerThresholdWod : TargetWod
    {
        [JsonProperty(PropertyName = "Threshold", Required = Required.Always)]
        public int Threshold;

        [JsonProperty(PropertyName = "Quantity", Required = Required.Always)]
        public int Quantity;
    }
}
