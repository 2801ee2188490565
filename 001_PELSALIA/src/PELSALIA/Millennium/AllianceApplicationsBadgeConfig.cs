/*
 * Badge asset whose value is AllianceSystem's alliance applicants badge value, sent to the owner's
 * callback on every check.
 */
using UnityEngine;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "AllianceApplicationsBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/AllianceApplicationsBadge")]
    public class AllianceApplicationsBadgeConfig : BadgeConfigBase
    {
        public override void CheckForChanges()
        {
            var badgeValue = Systems.Get<AllianceSystem>().GetAllianceApplicantsBadgeValue();
            OnCheckForChanges(badgeValue);
        }
    }
}
