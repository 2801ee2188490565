/*
 * Declares PlayerStatsRequestEvent, a game event with no data.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerProfile {

    public class PlayerStatsRequestEvent : GameEvent
    {
        public PlayerStatsRequestEvent() {}
    }
}
