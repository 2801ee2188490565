/*
 * Keeps the current game state. It starts from the serialized initial state, follows each
 * GameStateActuallyChangedEvent, and falls back to the initial state when the connection is lost.
 * ChangeGameStateFrom writes the new state and announces it only when it differs from the old one.
 */
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Scripts.GameState.Events;

namespace PELSALIA.Millennium
{
    public class GameStateTrackingSystem : MonoBehaviour, IGameStateTrackingSystem, IGameStateTrackWritingSystem, ISystem
    {
        [SerializeField]
        private GameStateEnum _initialGameState;

        [SerializeField]
        [ReadOnly]
        private GameStateEnum _currentGameState;

        /// <summary>
        /// One instance is reused for every send, so listeners should read its fields during the
        /// event and not keep the object.
        /// </summary>
        private readonly GameStateActuallyChangedEvent _gameStateActuallyChangedEvent = new GameStateActuallyChangedEvent();

        public void AwakeSystem()
        {
            _currentGameState = _initialGameState;
        }

        public void PostAwakeSystem()
        {
            this.Listeners()
                .Add<GameStateActuallyChangedEvent>(OnGameStateChangedEvent)
                .Add<ConnectionLostEvent>(OnConnectionLostEvent);
        }

        public void ChangeGameStateFrom(GameStateEnum fromGameState, GameStateEnum toGameStateEnum)
        {
            _currentGameState = toGameStateEnum;
            // A change from a state to itself writes the state but sends no event.
            if (fromGameState != toGameStateEnum)
            {
                EventsManager.SendEvent(_gameStateActuallyChangedEvent.Set(fromGameState, toGameStateEnum));
            }
        }

        private void OnDestroy()
        {
            // Clean up all event listeners
            this.Listeners().RemoveAll();
        }

        private void OnConnectionLostEvent(ConnectionLostEvent eventData)
        {
            // This reset sends no change event.
            _currentGameState = _initialGameState;
        }

        private void OnGameStateChangedEvent(GameStateActuallyChangedEvent eventData)
        {
            _currentGameState = eventData.ActiveGameState;
        }

        public GameStateEnum GetCurrentGameState()
        {
            return _currentGameState;
        }
    }
}
