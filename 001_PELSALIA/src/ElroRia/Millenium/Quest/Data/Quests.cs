/*
 * Serializable quest state. TimeUntilResetDailyQuest is DailyQuestReset + TimeAtLastUpdate −
 * realtimeSinceStartup: with 3600, 100 and 400 it gives 3300, and below zero once that point has
 * passed.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Quests;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Data
{
    [System.Serializable]
    public class Quests
    {
        public List<BaseQuest> BaseQuests;
        public List<DailyQuest> DailyQuests;
        public long DailyQuestReset;
        public float TimeAtLastUpdate;

        public bool LootAvailable;

        public float TimeUntilResetDailyQuest
        {
            get
            {
                return DailyQuestReset + TimeAtLastUpdate - Time.realtimeSinceStartup;
            }
        }
    }
}
