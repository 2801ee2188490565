/*
 * Carries the id of the profiled player. Set assigns it and returns the same instance for
 * chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerProfile
{
    public class PlayerProfileScreenParameters : ScreenWithTabsParameters
    {
        public long PlayerId;

        public PlayerProfileScreenParameters Set(long playerId)
        {
            PlayerId = playerId;
            return this;
        }
    }
}
