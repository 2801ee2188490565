/*
 * Event carrying a player id; Set stores it and returns the same instance for inline raising.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class StartedChildInForeachSavedCredentialDecoratorEvent : GameEvent
    {
        public long PlayerId { get; private set; }

        public StartedChildInForeachSavedCredentialDecoratorEvent Set(long playerId)
        {
            PlayerId = playerId;
            return this;
        }
    }
}
