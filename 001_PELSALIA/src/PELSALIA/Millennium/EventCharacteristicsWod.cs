/*
 * Per-event balancing record: timing values plus four lists that assign event points to resources,
 * units and traps, purchases and hand-in tiers. Only NumberOfMilestonesPerSet,
 * EventDurationSecondsIncludingCooldown and CooldownDurationSeconds are required. The type, the
 * ending time and all four lists are optional, so a missing list comes back null and readers must
 * check for null before iterating.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ElroRia.Millenium.Balancing.Metadata;

namespace PELSALIA.Millennium
{
[System.Serializable]
public sealed class EventCharacteristicsWod : ItemWod
{
    [JsonProperty(PropertyName = "Type", Required = Required.Default)] 
    public EventCharacteristicsType EventType;

    [JsonProperty(PropertyName = "NumberOfMilestonesPerSet", Required = Required.Always)]
    public int NumberOfMilestonesPerSet;

    [JsonProperty(PropertyName = "EventDurationSecondsIncludingCooldown", Required = Required.Always)]
    public int EventDurationSecondsIncludingCooldown;

    /// <summary>
    /// Declared as long, unlike the int durations around it. It is 0 when the key is absent.
    /// </summary>
    [JsonProperty(PropertyName = "EventEndingTimeSecondsBeforeCooldown", Required = Required.Default)]
    public long EventEndingTimeSecondsBeforeCooldown;

    [JsonProperty(PropertyName = "CooldownDurationSeconds", Required = Required.Always)]
    public int CooldownDurationSeconds;

    [JsonProperty(PropertyName = "EventPointsPerResource", Required = Required.Default)]
    public List<EventPointsPerResourceWod> EventPointsPerResource;

    [JsonProperty(PropertyName = "EventPointsPerUnitAndTrap", Required = Required.Default)]
    public List<EventPointsPerUnitAndTrapWod> EventPointsPerUnitAndTrap;

    [JsonProperty(PropertyName = "EventPointsPerPurchase", Required = Required.Default)]
    public List<EventPointsPerPurchaseWod> EventPointsPerPurchase;
    
    /// <summary>
    /// Each entry has the same threshold-plus-rate shape as MtfHandInRewardsWod but carries no
    /// rewards.
    /// </summary>
    [JsonProperty(PropertyName = "PointConversionThresholds", Required = Required.Default)]
    public List<EventPointConversionThresholdsWod> PointConversionThresholds;

}
}
