/*
 * Game event bundling base quests, daily quests, the daily countdown in seconds, a lootbox flag
 * and an IgnoreUnchanged flag, all filled in one Set call that returns the instance.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Quests;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Events
{
    public class ServerQuestsUpdatedEvent : GameEvent
    {
        public List<BaseQuest> BaseQuests { get; private set; }
        /// <summary>
        /// Holds the dailyQuests list passed to Set, despite the singular property name.
        /// </summary>
        public List<DailyQuest> DailyQuest { get; private set; }
        public long DailyQuestSecondsRemaining { get; private set; }
        public bool IgnoreUnchanged { get; private set; }
        public bool LootboxAvailable { get; private set; }

        /// <summary>
        /// ignoreUnchanged defaults to true, so a four-argument call yields true; both lists are
        /// kept as the caller's references, so later edits to them show through.
        /// </summary>
        public ServerQuestsUpdatedEvent Set(List<BaseQuest> baseQuests, List<DailyQuest> dailyQuests, long dailyQuestSecondsRemaining, bool lootboxAvailable, bool ignoreUnchanged = true) {
            BaseQuests = baseQuests;
            DailyQuest = dailyQuests;
            IgnoreUnchanged = ignoreUnchanged;
            LootboxAvailable = lootboxAvailable;
            DailyQuestSecondsRemaining = dailyQuestSecondsRemaining;
        
            return this;
        }
    }
}
