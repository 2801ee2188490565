/*
 * Badge asset that reports QuestsSystem's active quest badge value to the owner callback whenever
 * a check is triggered.
 */
using UnityEngine;
using ElroRia.Millenium.Quest;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "QuestsActiveBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/QuestsActiveBadgeConfig")]
    public class QuestsActiveBadgeConfig : BadgeConfigBase
    {
        public override void CheckForChanges()
        {
            var badgeValue = Systems.Get<QuestsSystem>().GetQuestActiveBadgeValue();
            OnCheckForChanges(badgeValue);
        }
    }
}
