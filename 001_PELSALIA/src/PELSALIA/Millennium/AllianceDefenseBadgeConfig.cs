/*
 * Badge asset that sends AllianceSystem's alliance defense count through the callback set by
 * Initialize, each time a configured event triggers a check.
 */
using UnityEngine;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "AllianceDefenseBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/AllianceDefenseBadgeConfig")]
    public class AllianceDefenseBadgeConfig : BadgeConfigBase
    {
        public override void CheckForChanges()
        {
            var badgeValue = Systems.Get<AllianceSystem>().GetAllianceDefenseCount();
            OnCheckForChanges(badgeValue);
        }
    }
}
