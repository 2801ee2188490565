/*
 * Game event carrying base and daily quest lists like ServerQuestsUpdatedEvent, but without
 * countdown or flags; Set keeps both list references and returns the instance.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Quests;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Events
{
    public class ServerQuestsUpdatedNoticeEvent : GameEvent
    {
        public List<BaseQuest> BaseQuests { get; private set; }
        public List<DailyQuest> DailyQuest { get; private set; }

        public ServerQuestsUpdatedNoticeEvent Set(List<BaseQuest> baseQuests, List<DailyQuest> dailyQuests) {
            BaseQuests = baseQuests;
            DailyQuest = dailyQuests;
        
            return this;
        }
    }
}
