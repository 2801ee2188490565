/*
 * Inclusive rank bounds read from JSON. Both bounds are required, so a missing one makes
 * deserialization throw.
 */
using System;
using Newtonsoft.Json;

namespace ElroRia.Millennium
{
    [Serializable]
    public sealed class MtfLeaderboardsRanksWod
    {
        [JsonProperty(Required = Required.Always, PropertyName = "UpperInclusive")]
        public int UpperInclusive;

        [JsonProperty(Required = Required.Always, PropertyName = "LowerInclusive")]
        public int LowerInclusive;
    }
}
