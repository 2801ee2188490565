using System;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ElroRia.Moonshots.Millenium.Durables.Metadata
{
    /// <summary>
    /// Permanent item such as a hero, an alliance symbol or a player image; Name keys its icon.
    /// Category and type are read as enum names and keep their 0 defaults when absent.
    /// </summary>
    [Serializable]
    public class DurableWod : ItemWod
    {
        [JsonProperty(PropertyName = "DurableCategory", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DurableCategory DurableCategory;

        [JsonProperty(PropertyName = "DurableType", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DurableType DurableType;
    }
}
