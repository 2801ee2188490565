/*
 * Ties a Camera and any child AudioListener to the listed game states. An opened screen turns the
 * camera off and the last closed screen restores it from the last recorded state; with an empty
 * list the camera is instead on only while a screen is open.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Cameras
{
    /// <summary>
    /// Toggles the current camera on or off depending on the current game state 
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class CameraViewToggle : MonoBehaviour
    {
        Camera _camera;
        AudioListener _audioListener;
        
        [SerializeField]
        GameStateEnum[] _cameraGameState = { };
        
        private void Start()
        {
            this.Listeners().
                Add<GameStateChangedEvent>(OnChangeGameStateEvent).
                Add<FirstScreenOpened>(OnFirstScreenOpened).
                Add<LastScreenClosed>(OnLastScreenClosed);
            _camera = GetComponent<Camera>();
            _audioListener = GetComponentInChildren<AudioListener>();
            var gameStateTrackingSystem = Systems.Get<GameStateTrackingSystem>();
            if (gameStateTrackingSystem)
            {
                // Recorded so OnLastScreenClosed can restore the camera without a new state event.
                _lastKnownState = gameStateTrackingSystem.GetCurrentGameState();
                UpdateEnabled(_lastKnownState);
            }
        }
        
        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private GameStateEnum _lastKnownState;

        private void OnLastScreenClosed(LastScreenClosed eventData)
        {
            if (_cameraGameState.Length == 0)
            {
                _camera.enabled = false;
                return;
            }
            UpdateEnabled(_lastKnownState);
        }

        private void OnFirstScreenOpened(FirstScreenOpened eventData)
        {
            // Only the camera changes here; the audio listener keeps its state while screens are
            // open.
            _camera.enabled = _cameraGameState.Length == 0;
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            // With an empty list no state turns the camera on.
            if (_cameraGameState.Length == 0)
            {
                _camera.enabled = false;
                return;
            }
            _lastKnownState = eventData.ActiveGameState;
            UpdateEnabled(eventData.ActiveGameState);
        }

        private void UpdateEnabled(GameStateEnum state)
        {
            var wantedEnabled = false;
            for (var i = 0; i < _cameraGameState.Length; i++)
            {
                if (state == _cameraGameState[i])
                {
                    wantedEnabled = true;
                }
            }
            // The camera is written only on a change, while the audio listener is set on every
            // call.
            if (_camera.enabled != wantedEnabled)
            {
                _camera.enabled = wantedEnabled;
            }
            if (_audioListener)
            {
                _audioListener.enabled = wantedEnabled;
            }
        }
    }
}
