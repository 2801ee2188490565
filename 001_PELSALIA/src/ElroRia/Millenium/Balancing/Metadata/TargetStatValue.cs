/*
 * Pairs a target id with a double value. It can be read from JSON, where both keys are required,
 * or copied from a protobuf Quantity or a ValueStat.
 */
using System;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Balancing.Metadata
{
    [Serializable]
    public sealed class TargetStatValue
    {
        [JsonProperty(PropertyName = "TargetWodId", Required = Required.Always)]
        public int TargetWodId;

        [JsonProperty(PropertyName = "Value", Required = Required.Always)]
        public double Value;

        public TargetStatValue()
        {

        }

        public TargetStatValue(Com.Elroria.Millennium.Protobuf.Commons.Quantity fromQuantity)
        {
            this.TargetWodId = fromQuantity.WodId;
            // The protobuf amount is converted implicitly to double.
            this.Value = fromQuantity.Amount;
        }

        public TargetStatValue(ValueStat fromValueStat)
        {
            this.TargetWodId = fromValueStat.Id;
            this.Value = fromValueStat.Value;
        }
    }
}
