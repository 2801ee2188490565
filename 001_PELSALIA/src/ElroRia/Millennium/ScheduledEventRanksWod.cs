/*
 * Inclusive rank band with both bounds required in the JSON. A band that covers a single rank sets
 * both bounds to that rank.
 */
using Newtonsoft.Json;

namespace ElroRia.Millennium
{
[System.Serializable]
public sealed class ScheduledEventRanksWod
{
    [JsonProperty(PropertyName = "UpperInclusive", Required = Required.Always)]
    public int UpperInclusive;

    [JsonProperty(PropertyName = "LowerInclusive", Required = Required.Always)]
    public int LowerInclusive;
}
}
