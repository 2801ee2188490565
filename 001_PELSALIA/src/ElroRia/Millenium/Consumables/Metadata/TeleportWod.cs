/*
 * Item metadata that adds a teleport type, read from the JSON "Type" key as the enum member's name
 * rather than its number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Millenium.Consumables.Metadata
{
    [Serializable]
    public class TeleportWod : ItemWod
    {
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("Type")]
        public TeleportType TeleportType;
    }
}
