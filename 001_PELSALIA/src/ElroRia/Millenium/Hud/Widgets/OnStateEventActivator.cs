/*
 * Turns its GameObject on only while the current game state is in the configured list. On Awake it
 * reads the current state from the tracking system, and after that it follows
 * GameStateActuallyChangedEvent. IsAssetValid requires the list to be non-empty and free of null
 * elements.
 */
using UnityEngine;
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Millenium.Scripts.Utils;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Widgets
{
    [RequireComponent(typeof(ElroRia.Moonshots.Shared.EventHandler))]
    public class OnStateEventActivator : MonoBehaviour, IValidateAssetCallbackReceiver
    {
        [SerializeField]
        private GameStateEnum[] _keepActiveWhileState = null;
    
        /// <summary>
        /// The listener is added here and removed only in OnDestroy, so it stays registered while
        /// the object is inactive and can switch the object back on.
        /// </summary>
        private void Awake()
        {
            this.Listeners()
                .Add<GameStateActuallyChangedEvent>(OnGameStateChangedEventReceived);

            var gameStateTrackingSystem = Systems.Get<IGameStateTrackingSystem>();
            ChangeObjectStateWithGameState(gameStateTrackingSystem.GetCurrentGameState());
        }

        void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void OnGameStateChangedEventReceived(GameStateActuallyChangedEvent eventData)
        {
            ChangeObjectStateWithGameState(eventData.ActiveGameState);
        }

        private void ChangeObjectStateWithGameState(GameStateEnum receivedGameState)
        {
            bool wantedState = false;
            // A null array makes this loop throw; IsAssetValid reports that case.
            foreach (var gameState in _keepActiveWhileState)
            {
                if (gameState == receivedGameState)
                {
                    wantedState = true;
                    break;
                }
            }

            // SetActive is called only when the state actually changes.
            if (wantedState != gameObject.activeSelf)
            {
                gameObject.SetActive(wantedState);
            }
        }

        public bool IsAssetValid()
        {
            return _keepActiveWhileState != null && _keepActiveWhileState.Length > 0 && !CollectionUtils.HasAnyNullElement(_keepActiveWhileState);
        }
    }
}
