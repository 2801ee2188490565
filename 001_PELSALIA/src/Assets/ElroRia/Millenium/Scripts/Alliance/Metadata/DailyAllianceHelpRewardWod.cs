/*
 * Describes the daily alliance-help reward loaded from JSON: a target building level, a list of
 * help thresholds and a list of rewards per threshold. ToMilestoneThresholds turns the threshold
 * records into milestone thresholds using AllianceHelpThresholdWod's one-lower shift.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

using UnityEngine;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing.Metadata;

namespace Assets.ElroRia.Millenium.Scripts.Alliance.Metadata
{
    [System.Serializable]
    public class DailyAllianceHelpRewardWod : ItemWod
    {
        [JsonProperty(PropertyName = "TargetBuildingLevelWodId")]
        [SerializeField]
        public int TargetBuildingLevelWodId;

        [JsonProperty(PropertyName = "AllianceHelpThresholds")]
        [SerializeField]
        public List<AllianceHelpThresholdWod> AllianceHelpThresholds = new List<AllianceHelpThresholdWod>();

        [JsonProperty(PropertyName = "RewardPerThresholds")]
        [SerializeField]
        public List<RewardPerThresholdWod> RewardPerThresholds = new List<RewardPerThresholdWod>();

        /// <summary>
        /// Keeps input order, so index i of the result matches index i of the input; an empty list
        /// gives an empty list.
        /// </summary>
        public static List<IMilestoneThreshold> ToMilestoneThresholds(List<AllianceHelpThresholdWod> allianceHelpThresholds)
        {
            List<IMilestoneThreshold> milestonesThresholds = new List<IMilestoneThreshold>();

            for (int i = 0; i < allianceHelpThresholds.Count; i++)
            {
                milestonesThresholds.Add(AllianceHelpThresholdWod.ToMilestoneThreshold(allianceHelpThresholds[i]));
            }

            return milestonesThresholds;
        }
    }
}
