/*
 * Badge configuration whose count is the sum of two stat values, one for basic and one for premium
 * probes. The stat ids come from inspector assets. The count is forced to zero when
 * ProspectingSystem says prospecting is not possible, or when IsNotGamestate is false.
 */
using ElroRia.Millenium.Prospecting;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    [UnityEngine.CreateAssetMenu(fileName = "ProspectinUnspentProbesBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/ProspectinUnspentProbesBadgeConfig")]
    public class ProspectinUnspentProbesBadgeConfig : BadgeConfigGameStateDependent {
        [UnityEngine.SerializeField]
        private WodIdAsset _basicProbePossessedStatId;
        [UnityEngine.SerializeField]
        private WodIdAsset _premiumProbePossessedStatId;

        public override void CheckForChanges() {
            double basicProbePossessed = Systems.Get<StatsSystem>().GetStatById(_basicProbePossessedStatId.Id).Value;
            double premiumProbePossessed = Systems.Get<StatsSystem>().GetStatById(_premiumProbePossessedStatId.Id).Value;
            bool canProspect = Systems.Get<ProspectingSystem>().CanProspect && IsNotGamestate;
            // Example: 3 basic plus 2 premium probes with canProspect true give 5. With
            // canProspect false the count is 0.
            double newProbesCount = canProspect ? (basicProbePossessed + premiumProbePossessed) : 0;

            // The cast drops any fraction, so 2.7 becomes 2.
            OnCheckForChanges((int)newProbesCount);
        }
    }
}
