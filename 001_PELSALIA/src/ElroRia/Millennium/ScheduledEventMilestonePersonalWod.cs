/*
 * Milestone record with an added cap on the purchase price point bought. The cap is optional and
 * defaults to zero.
 */
using Newtonsoft.Json;

namespace ElroRia.Millennium
{
[System.Serializable]
public sealed class ScheduledEventMilestonePersonalWod : ScheduledEventMilestoneWod
{
    [JsonProperty(PropertyName = "MaxPurchasePricePointBoughtInclusive", Required = Required.Default)]
    public int MaxPurchasePricePointBoughtInclusive;
}
}
