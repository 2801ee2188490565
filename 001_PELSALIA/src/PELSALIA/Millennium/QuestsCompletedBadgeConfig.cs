/*
 * Badge config that reads the quest system's completed-quest badge value, either over all quests
 * or for the configured quest type. It hands the value to the base class through
 * OnCheckForChanges.
 */
using ElroRia.Millenium.Quest;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "QuestsCompletedBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/QuestsCompletedBadgeConfig")]
    public class QuestsCompletedBadgeConfig : BadgeConfigBase
    {
        [SerializeField] private QuestType _questType;
        [SerializeField] private bool _showAllCompletedQuests;

        public override void CheckForChanges()
        {
            int newValue = _showAllCompletedQuests ? Systems.Get<QuestsSystem>().GetQuestCompletedBadgeValue() : Systems.Get<QuestsSystem>().GetQuestCompletedBadgeValue(_questType);
            OnCheckForChanges(newValue);
        }
    }
}
