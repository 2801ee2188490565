/*
 * Game event carrying one int BaseQuestId; Set stores it without checks and returns the instance
 * for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Events
{
    public class ServerQuestFinishedEvent : GameEvent
    {
        public int BaseQuestId { get; private set; }

        public ServerQuestFinishedEvent Set(int baseQuestId) {
            BaseQuestId = baseQuestId;
        
            return this;
        }
    }
}
