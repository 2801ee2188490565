/*
 * Holds event balancing tables (hand-in rewards, characteristics, leaderboards, milestones and
 * booster rules) as eight JSON-mapped arrays, each marked Required.Always so that a missing or
 * null key fails deserialization. IsAssetValid always returns true, so an empty table is not
 * caught here.
 */
using ElroRia.Millennium;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "EventsMetadata", menuName = "ScriptableObjects/Balancing/EventsMetadata")]
    public class EventsMetadata : JsonDataScriptable, IBalancingDataContainer
    {
        // EVENTS
        [Header("Events"), JsonProperty(PropertyName = "MtfHandInRewards", Required = Required.Always)]
        public MtfHandInRewardsWod[] MtfHandInRewards;

        [JsonProperty(PropertyName = "EventCharacteristics", Required = Required.Always)]
        public EventCharacteristicsWod[] EventCharacteristics;

        /// <summary>
        /// Solo and alliance leaderboards share ScheduledEventRankingRewardWod rows, and only the
        /// JSON key decides which field a table fills.
        /// </summary>
        [JsonProperty(PropertyName = "EventSoloLeaderboards", Required = Required.Always)]
        public ScheduledEventRankingRewardWod[] EventRankingSolo;

        [JsonProperty(PropertyName = "EventAllianceLeaderboards", Required = Required.Always)]
        public ScheduledEventRankingRewardWod[] EventRankingAlliance;

        [JsonProperty(PropertyName = "EventSoloMilestones", Required = Required.Always)]
        public ScheduledEventMilestoneSoloWod[] EventMilestonesSolo;

        [JsonProperty(PropertyName = "EventAllianceMilestones", Required = Required.Always)]
        public ScheduledEventMilestoneAllianceWod[] EventMilestonesAlliance;

        /// <summary>
        /// The EventPremiumPurchaseMilestones key feeds the field named EventMilestonesPersonal.
        /// </summary>
        [JsonProperty(PropertyName = "EventPremiumPurchaseMilestones", Required = Required.Always)]
        public ScheduledEventMilestonePersonalWod[] EventMilestonesPersonal;

        [JsonProperty(PropertyName = "EventBoosterRules", Required = Required.Always)]
        public EventBoosterRulesWod[] EventBoosterRules;

        public override bool IsAssetValid() => true;
    }
}
