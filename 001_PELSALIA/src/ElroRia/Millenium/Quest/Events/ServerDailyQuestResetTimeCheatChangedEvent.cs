/*
 * Game event carrying a remaining-seconds count as a long; Set stores it without checks, so zero
 * or negative values pass through unchanged.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Events
{
    public class ServerDailyQuestResetTimeCheatChangedEvent : GameEvent
    {
        public long RemainingSeconds { get; private set; }

        public ServerDailyQuestResetTimeCheatChangedEvent Set(long remainingSeconds) {
            RemainingSeconds = remainingSeconds;

            return this;
        }
    }
}
