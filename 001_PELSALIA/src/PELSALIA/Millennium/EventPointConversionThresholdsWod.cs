/*
 * One hand-in conversion tier, with a required threshold and a required per-unit rate. The
 * threshold is a long here, while MtfHandInRewardsWod uses an int.
 */
using Newtonsoft.Json;
using ElroRia.Millenium.Balancing.Metadata;

namespace PELSALIA.Millennium
{
[System.Serializable]
public class EventPointConversionThresholdsWod
{
    [JsonProperty(PropertyName = "HandInThreshold", Required = Required.Always)]
    public long HandInThreshold;

    [JsonProperty(PropertyName = "PointsPerUnit", Required = Required.Always)]
    public double PointsPerUnit;
}
}
