/*
 * Lays out four questbook entries: base quest, daily quest, daily mission and alliance mission.
 * Each slot is constrained to QuestbookEntry and spawned with its own serialized parameters. This
 * widget counts as ready only once all four spawns have resolved, since InitializeData returns
 * Promise.All over exactly those four.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class QuestbookScreenContent : Widget<WidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(QuestbookEntry))]
        protected QuestbookEntrySlotContent BaseQuest;

        [SerializeField]
        [SlotConstrain(typeof(QuestbookEntry))]
        protected QuestbookEntrySlotContent DailyQuest;
        
        [SerializeField]
        [SlotConstrain(typeof(QuestbookEntry))]
        protected QuestbookEntrySlotContent DailyMission;        
        
        [SerializeField]
        [SlotConstrain(typeof(QuestbookEntry))]
        protected QuestbookEntrySlotContent AllianceMission;
        
        protected override IPromise InitializeData()
        {
            return Promise.All(SpawnContentInLayout(BaseQuest, BaseQuest.Parameters),
                SpawnContentInLayout(DailyQuest, DailyQuest.Parameters),
                SpawnContentInLayout(DailyMission, DailyMission.Parameters),
                SpawnContentInLayout(AllianceMission, AllianceMission.Parameters));
        }
    }
}
