/*
 * Keeps _toToggle active only while the current game state is one of those listed in
 * _cameraGameState. Start subscribes to GameStateChangedEvent and applies the current state from
 * GameStateTrackingSystem when that system is found; OnDestroy unsubscribes again.
 */
using System.Collections.Generic;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Utils {

    public class GameObjectToggle : MonoBehaviour {

        [SerializeField]
        private GameObject _toToggle;

        [SerializeField]
        private List<PELSALIA.Millennium.GameStateEnum> _cameraGameState = new List<PELSALIA.Millennium.GameStateEnum>();

        private void Start() {
            this.Listeners().Add<PELSALIA.Millennium.GameStateChangedEvent>(OnChangeGameStateEvent);

            PELSALIA.Millennium.GameStateTrackingSystem gameStateTracking = Systems.Get<PELSALIA.Millennium.GameStateTrackingSystem>();
            // When no tracking system is found, the object keeps its scene state until the first
            // GameStateChangedEvent arrives.
            if (gameStateTracking) {
                ToggleObject(gameStateTracking.GetCurrentGameState());
            }
        }

        private void OnDestroy() {
            this.Listeners().Remove<PELSALIA.Millennium.GameStateChangedEvent>(OnChangeGameStateEvent);
        }

        private void OnChangeGameStateEvent(PELSALIA.Millennium.GameStateChangedEvent eventData) {
            ToggleObject(eventData.ActiveGameState);
        }

        private void ToggleObject(PELSALIA.Millennium.GameStateEnum gameState) {

            bool isGameStateContained = false;
            // An empty list leaves the object inactive in every state.
            for (int i = 0; i < _cameraGameState.Count; i++) {
                if (gameState == _cameraGameState[i]) {
                    isGameStateContained = true;
                }
            }

            // SetActive is called only when the active state actually has to change.
            if (_toToggle.activeSelf != isGameStateContained) {
                _toToggle.SetActive(isGameStateContained);
            }
        }
    }
}
