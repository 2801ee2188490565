/*
 * Declares PlayerBaseQueryEvent, a game event that carries no data.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerBase.Events
{
    public sealed class PlayerBaseQueryEvent : GameEvent
    {
        public PlayerBaseQueryEvent() { }
    }
}
