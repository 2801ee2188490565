/*
 * Milestone record that adds a required cumulative point target to the inherited reward lists. The
 * target characteristic id is optional and defaults to zero.
 */
using Newtonsoft.Json;

namespace ElroRia.Millennium
{
[System.Serializable]
public class ScheduledEventMilestoneWod : ScheduledEventRewardWod
{
    [JsonProperty(PropertyName = "TargetCharacteristicWodId", Required = Required.Default)]
    public int TargetCharacteristicWodId;

    [JsonProperty(PropertyName = "CumulativePointsRequired", Required = Required.Always)]
    public long CumulativePointsRequired;
}
}
