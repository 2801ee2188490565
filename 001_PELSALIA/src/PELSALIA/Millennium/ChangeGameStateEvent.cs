/*
 * Hides the base Set only so it can return ChangeGameStateEvent. The base Set still sends the
 * quest query.
 */
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class ChangeGameStateEvent : GameStateChangedEvent
    {
        public new ChangeGameStateEvent Set(GameStateEnum activeGameState)
        {
            base.Set(activeGameState);
            return this;
        }
    }
}
