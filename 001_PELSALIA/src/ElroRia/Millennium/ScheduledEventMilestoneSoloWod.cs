/*
 * Milestone record with an added mining rig level cap. The cap is optional and stays zero when
 * absent.
 */
using Newtonsoft.Json;

namespace ElroRia.Millennium
{
[System.Serializable]
public sealed class ScheduledEventMilestoneSoloWod : ScheduledEventMilestoneWod
{
    [JsonProperty(PropertyName = "MaxMiningRigLevelInclusive", Required = Required.Default)]
    public int MaxMiningRigLevelInclusive;
}
}
