/*
 * Holds a single required target id; StatWod.TargetStats uses it.
 */
using System;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Balancing.Metadata
{
    [Serializable]
    public class TargetWod
    {
        [JsonProperty(PropertyName = "TargetWodId", Required = Required.Always)]
        public int TargetWodId;
    }
}
