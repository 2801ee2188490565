/*
 * Game event carrying the previous and the new game state. Set fills both and returns the same
 * instance, so one object can be reused and sent in one expression.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.GameState.Events
{
    public class GameStateActuallyChangedEvent : GameEvent
    {
        public GameStateEnum ActiveGameState { get; private set; }
        public GameStateEnum PreviousGameState { get; private set; }

        public GameStateActuallyChangedEvent Set(GameStateEnum previousGameState, GameStateEnum activeGameState)
        {
            PreviousGameState = previousGameState;
            ActiveGameState = activeGameState;
            return this;
        }
    }
}
