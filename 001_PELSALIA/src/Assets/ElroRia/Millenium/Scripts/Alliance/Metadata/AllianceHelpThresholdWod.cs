/*
 * Holds one alliance-help threshold from JSON and converts it into an IMilestoneThreshold whose
 * threshold value is one lower than the configured one.
 */
using Newtonsoft.Json;
using UnityEngine;
using PELSALIA.Millennium;



namespace Assets.ElroRia.Millenium.Scripts.Alliance.Metadata
{
    [System.Serializable]
    public class AllianceHelpThresholdWod
    {
        [JsonProperty(PropertyName = "Threshold")]
        [SerializeField]
        public int Threshold;

        [JsonProperty(PropertyName = "TotalNumberOfHelpsToGive")]
        [SerializeField]
        public int TotalNumberOfHelpsToGive;

        public static IMilestoneThreshold ToMilestoneThreshold(AllianceHelpThresholdWod allianceHelp)
        {
            // The stored Threshold is shifted down by one: Threshold 5 with
            // TotalNumberOfHelpsToGive 3 gives MilestoneThreshold(4, 3); a null argument throws
            // here.
            return new MilestoneThreshold(allianceHelp.Threshold - 1, allianceHelp.TotalNumberOfHelpsToGive);
        }
    }
}
