/*
 * Reward record for a band of ranks. Ranks must be present in the JSON, while the characteristic
 * id has no Required setting and defaults to zero.
 */
using Newtonsoft.Json;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Millennium
{
[System.Serializable]
public sealed class ScheduledEventRankingRewardWod : ScheduledEventRewardWod
{
    [JsonProperty(PropertyName = "TargetCharacteristicWodId")]
    public int TargetCharacteristicWodId;

    [JsonProperty(PropertyName = "Ranks", Required = Required.Always)]
    public ScheduledEventRanksWod Ranks;
}
}
