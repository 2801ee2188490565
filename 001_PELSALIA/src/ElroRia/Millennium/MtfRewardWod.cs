/*
 * One JSON reward line that pairs a required TargetWodId with a required quantity stored as a
 * double.
 */
using System;
using Newtonsoft.Json;

namespace ElroRia.Millennium
{
    [Serializable]
    public sealed class MtfRewardWod
    {
        [JsonProperty(Required = Required.Always, PropertyName = "TargetWodId")]
        public long TargetWodId;

        [JsonProperty(Required = Required.Always, PropertyName = "Quantity")]
        public double Quantity;
    }
}
