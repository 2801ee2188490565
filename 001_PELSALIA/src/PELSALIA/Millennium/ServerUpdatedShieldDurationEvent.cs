/*
 * Carries a shield duration in seconds, set once in the constructor rather than through a Set
 * method.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ServerUpdatedShieldDurationEvent : GameEvent
    {
        public ServerUpdatedShieldDurationEvent(long shieldDurationSeconds)
        {
            ShieldDurationSeconds = shieldDurationSeconds;
        }

        public long ShieldDurationSeconds { get; private set; }
    }
}
