/*
 * Forwards quest changes from the server as one event carrying both the changed base quests and
 * the changed daily quests. The lists are passed on as received, and the mock path sends nothing.
 */
using Com.Elroria.Millennium.Protobuf.Quests;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class QuestUpdateServerNotice : ServerNotice<QuestUpdateNotice>
    {
        public QuestUpdateServerNotice() : base(15)
        {

        }

        public override void ProcessNotice(QuestUpdateNotice response)
        {                
                EventsManager.SendEvent(new ServerQuestsUpdatedNoticeEvent().Set(response.ChangedBaseQuest, response.ChangedDailyQuest));
        }

        public override void ProcessMockResponse()
        {            
        }
    }
}
