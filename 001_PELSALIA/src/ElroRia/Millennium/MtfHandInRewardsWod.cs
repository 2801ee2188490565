/*
 * Balancing record for one hand-in tier, read from JSON by Newtonsoft. Every key is
 * Required.Always, so a missing or null value fails the load. GetHandInPointConversion in
 * MtfEventHelper walks an array of these records and takes PointsPerUnit from the last tier that
 * the quantity reaches.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Millennium
{
[System.Serializable]
public sealed class MtfHandInRewardsWod
{
    [JsonProperty(PropertyName = "NameId", Required = Required.Always)]
    public string Name;

    [JsonProperty(PropertyName = "Id", Required = Required.Always)]
    public long Id;

    [JsonProperty(PropertyName = "HandInThreshold", Required = Required.Always)]
    public int HandInThreshold;

    [JsonProperty(PropertyName = "PointsPerUnit", Required = Required.Always)]
    public double PointsPerUnit;

    [JsonProperty(PropertyName = "RewardsPerUnit", Required = Required.Always)]
    public List<QuantityItemWod> RewardsPerUnit;
}
}
