/*
 * Badge asset that reports AllianceSystem's overall manage badge value to the owner callback
 * whenever Initialize or a configured event triggers a check.
 */
using UnityEngine;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "AllianceOverallManageBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/AllianceOverallManageBadgeConfig")]
    public class AllianceOverallManageBadgeConfig : BadgeConfigBase
    {
        public override void CheckForChanges()
        {
            var overallManageBadgeValue = Systems.Get<AllianceSystem>().GetAllianceOverallManageBadgeValue();
            OnCheckForChanges(overallManageBadgeValue);
        }
    }
}
