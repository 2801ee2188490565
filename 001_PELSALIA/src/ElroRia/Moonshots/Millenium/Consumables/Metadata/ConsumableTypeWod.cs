/*
 * Metadata for a consumable type: the type enum read by name, a maximum buyable slider value, and
 * a use flow id read from the ConsumableUseFlowWodId key; all three are required.
 */
using Newtonsoft.Json;
using System;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json.Converters;

namespace ElroRia.Moonshots.Millenium.Consumables.Metadata
{
    [Serializable]
    public sealed class ConsumableTypeWod : ItemWod
    {
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("Type", Required = Required.Always)]
        public ConsumableType Type;

        [JsonProperty("MaximumBuyableSliderValue", Required = Required.Always)]
        public int MaximumBuyableSliderValue = 0;

        [JsonProperty("ConsumableUseFlowWodId", Required = Required.Always)]
        public int UseFlowId = 0;
    }
}
