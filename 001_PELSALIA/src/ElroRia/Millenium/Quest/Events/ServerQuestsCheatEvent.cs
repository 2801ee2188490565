/*
 * Game event carrying a single int QuestWodId, filled by Set, which returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Events
{
    public class ServerQuestsCheatEvent : GameEvent
    {
        public int QuestWodId { get; private set; }

        public ServerQuestsCheatEvent Set(int questWodId) {
            QuestWodId = questWodId;
        
            return this;
        }
    }
}
