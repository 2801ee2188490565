/*
 * Adjusts audio in response to screen and game-state events. It switches the SFX mixer between the
 * player-base and world-map groups, and emits AttenuateMusicEvent when music ducking should
 * change. Each handler updates one piece of state and calls UpdateSoundAttenuation. That method
 * recomputes both ducking flags and sends an event only for a flag that changed.
 */
using UnityEngine;
using UnityEngine.Audio;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ScreenAudioHelper : MonoBehaviour
    {
        private GameStateEnum _gameState;
        private bool _hasOpenScreens;

        private bool _attenuatingUI;
        private bool _attenuatingProspecting;

        [SerializeField] private AudioMixer _sfxMixer;
        [SerializeField] private string _playerBaseMixVol = "PlayerBaseMixVol";
        [SerializeField] private string _worldMapMixVol = "WorldMapMixVol";
        private const float MAXVOL = 0.0f;
        /// <summary>
        /// Mixer values are in decibels: 0 leaves a group at full level and -80 is the AudioMixer
        /// floor, effectively silence.
        /// </summary>
        private const float MINVOL = -80.0f;

        private void Awake()
        {
            this.Listeners().Add<FirstScreenOpened>(OnFirstScreenOpened)
                .Add<LastScreenClosed>(OnLastScreenClosed)
                .Add<GameStateChangedEvent>(OnChangeGameStateEvent);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void OnFirstScreenOpened(FirstScreenOpened eventData)
        {
            _hasOpenScreens = true;
            UpdateSoundAttenuation();
        }

        private void OnLastScreenClosed(LastScreenClosed eventData)
        {
            _hasOpenScreens = false;
            UpdateSoundAttenuation();
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            _gameState = eventData.ActiveGameState;
            UpdateSoundAttenuation();
        }
        
        private void UpdateSoundAttenuation()
        {
            bool attenuateUi = _hasOpenScreens;
            // Prospecting ducking applies only while no screen is open. An open screen switches to
            // UI ducking instead.
            bool attenuateProspecting = !_hasOpenScreens && _gameState == GameStateEnum.PROSPECTING;

            //Update Volume of each GameState SFX (PlayerBase vs WorldMap sounds)
            if (_sfxMixer)
            {
                // Any other game state leaves both mixer parameters at their previous values.
                switch (_gameState)
                {
                    case GameStateEnum.PLAYER_BASE:
                        _sfxMixer.SetFloat(_playerBaseMixVol, MAXVOL);
                        _sfxMixer.SetFloat(_worldMapMixVol, MINVOL);
                        break;
                    
                    case GameStateEnum.WORLD_MAP:
                        _sfxMixer.SetFloat(_worldMapMixVol, MAXVOL);
                        _sfxMixer.SetFloat(_playerBaseMixVol, MINVOL);
                        break;
                }
            }

            //Attenuate Music
                // UI sounds
            if (attenuateUi != _attenuatingUI)
            {
                // Order matters here. The listener that applies AttenuateMusicEvent resets the
                // prospecting snapshot on every non-prospecting event, so the UI event is sent
                // before the prospecting one. Closing the last screen while prospecting sends UI
                // off, then prospecting on, which leaves prospecting ducking in effect.
                _attenuatingUI = attenuateUi;
                EventsManager.SendEvent(new AttenuateMusicEvent { Attenuate = attenuateUi, IsProspecting = false, Initiator = this });
            }
            
                // Prospecting sounds
            if (attenuateProspecting != _attenuatingProspecting)
            {
                _attenuatingProspecting = attenuateProspecting;
                EventsManager.SendEvent(new AttenuateMusicEvent { Attenuate = attenuateProspecting, IsProspecting = true, Initiator = this });
            }
        }
    }
}
