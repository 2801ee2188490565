/*
 * Game event carrying the id of the player whose profile is requested.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerProfile {
    public class PlayerProfileQueryRequestEvent : GameEvent
    {
        public long PlayerId { get; private set; }

        public PlayerProfileQueryRequestEvent(long playerId)
        {
            PlayerId = playerId;
        }
    }
}
