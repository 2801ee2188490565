/*
 * Milestone record with an added alliance power cap. The cap is optional and stays zero when its
 * key is absent.
 */
using Newtonsoft.Json;

namespace ElroRia.Millennium
{
[System.Serializable]
public sealed class ScheduledEventMilestoneAllianceWod : ScheduledEventMilestoneWod
{
    [JsonProperty(PropertyName = "MaxAlliancePowerScoreInclusive", Required = Required.Default)]
    public int MaxAlliancePowerScoreInclusive;
}
}
