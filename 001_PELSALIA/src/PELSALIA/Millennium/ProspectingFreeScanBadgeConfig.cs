/*
 * Gives a badge value of 1 when prospecting is possible, the current game state is allowed and
 * there are no scan costs, and 0 otherwise.
 */
using UnityEngine;
using ElroRia.Millenium.Prospecting;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "ProspectingFreeScanBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/ProspectingFreeScanBadgeConfig")]
    public class ProspectingFreeScanBadgeConfig : BadgeConfigGameStateDependent
    {
        public override void CheckForChanges()
        {
            var prospectingSystem = Systems.Get<ProspectingSystem>();
            var canProspect = Systems.Get<ProspectingSystem>().CanProspect && IsNotGamestate;
            // A null cost list and an empty one both count as a free scan.
            var badgeValue = canProspect && (prospectingSystem.ScanCosts == null || prospectingSystem.ScanCosts.Count == 0) ? 1 : 0;
            OnCheckForChanges(badgeValue);
        }
    }
}
