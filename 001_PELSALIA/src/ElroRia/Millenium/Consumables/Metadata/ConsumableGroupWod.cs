/*
 * Item metadata that adds a display order; if the JSON has no DisplayOrder key, the value stays
 * zero.
 */
using Newtonsoft.Json;
using System;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Millenium.Consumables.Metadata
{
    [Serializable]
    public sealed class ConsumableGroupWod : ItemWod
    {
        [JsonProperty("DisplayOrder", Required = Required.Default)]
        public int DisplayOrder = 0;
    }
}
