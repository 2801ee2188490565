/*
 * JSON metadata types for go-to navigation. GoToTypeWod adds a GoToType read from its name string.
 * GoToWod requires TypeWodId, so deserialization fails without it, while TargetWodId defaults to
 * 0.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.UI.GoTo;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System;

namespace ElroRia.Millenium.UI.Metadata
{
    [Serializable]
    public class GoToTypeWod : ItemWod
    {
        [JsonProperty("Type"), JsonConverter(typeof(StringEnumConverter))]
        public GoToType Type;
    }

    [Serializable]
    public class GoToWod
    {
        [JsonProperty("TypeWodId", Required = Required.Always)]
        public int TypeWodId;

        [JsonProperty("TargetWodId")]
        public int TargetWodId;
    }
}
