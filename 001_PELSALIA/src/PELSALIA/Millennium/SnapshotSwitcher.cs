/*
 * Drives audio mixer snapshots and exposed volumes. On Awake it applies the music and SFX settings
 * and fades into the first pair's unattenuated snapshot. After that, setting changes mute or
 * restore volumes, ChangeMusicTrackEvent crossfades between peace and battle snapshots, and
 * AttenuateMusicEvent moves every pair to its attenuated or unattenuated snapshot. OnDestroy snaps
 * back to the initial snapshot and drops the listeners.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class SnapshotSwitcher : MonoBehaviour
    {
        [SerializeField] private Setting MusicSetting = default;
        [SerializeField] private Setting SfxSetting = default;

        [SerializeField] private AudioMixer _masterMixer;

        [SerializeField] private AudioMixerSnapshot InitialSnapshot = default;
        [SerializeField] private AudioMixerSnapshot BattleMusic_Peace = default;
        [SerializeField] private AudioMixerSnapshot PeaceMusic_Peace = default;
        [SerializeField] private AudioMixerSnapshot BattleMusic_Battle = default;
        [SerializeField] private AudioMixerSnapshot PeaceMusic_Battle = default;

        /// <summary>
        /// All pairs move together on attenuation events, each with its own transition time.
        /// </summary>
        [SerializeField] private SnapshotPair[] snapshotPairs = default;
        
        /// <summary>
        /// Attenuated only when an attenuate event is flagged as prospecting.
        /// </summary>
        [SerializeField] private SnapshotPair prospectingSnapshotPair = default;

        [System.Serializable]
        public class SnapshotPair
        {
            public AudioMixerSnapshot attenuatedSnapShot;
            public AudioMixerSnapshot unAttenuatedSnapShot;

            /// <summary>
            /// Seconds, limited to 0..8 in the inspector. A value of 0 makes the switch immediate.
            /// </summary>
            [SerializeField] [Range(0, 8)] public float attenuationTransitionTime = 2;
        }

        [SerializeField] private float onAwakeFadeInTIme = 3.0f;

        /// <summary>
        /// Seconds for peace/battle crossfades, kept between 1 and 8 by the inspector.
        /// </summary>
        [SerializeField] [Range(1, 8)] private float transitionTime = 2.0f;

        [SerializeField] private string _musicVolumeExposed = "MusicVolume";
        [SerializeField] private string _sfxVolumeExposed = "SfxVolume";
        [SerializeField] private string _uiVolumeExposed = "UIVolume";
        [SerializeField] private string _trumpVolumeExposed = "TrumpVolume";
        /// <summary>
        /// Decibel value written to an exposed parameter to mute it; -80 is the AudioMixer minimum.
        /// </summary>
        [SerializeField] private float _minVolume = -80.0f;

        private void Awake()
        {
            EnableMusic(MusicSetting.GetValue());
            EnableSfx(SfxSetting.GetValue());

            this.Listeners().Add<SettingChangedEvent>(OnSettingChangedEvent)
                .Add<ChangeMusicTrackEvent>(OnChangeMusicTrackEvent)
                .Add<AttenuateMusicEvent>(OnAttenuateMusicEvent);

            // Requires at least one pair; an empty array throws IndexOutOfRangeException here.
            TransitionToSnapShot(snapshotPairs[0].unAttenuatedSnapShot, onAwakeFadeInTIme);
        }

        private void OnDestroy()
        {
            if (InitialSnapshot)
            {
                // A zero transition time applies the initial snapshot at once instead of fading.
                TransitionToSnapShot(InitialSnapshot, 0.0f);
            }

            this.Listeners().RemoveAll();
        }
        
        private void OnSettingChangedEvent(SettingChangedEvent eventData)
        {
            // Settings are matched by asset name, ignoring case. A change to any other setting is
            // ignored.
            if (String.Compare(eventData.Changed.name, MusicSetting.name, StringComparison.OrdinalIgnoreCase) == 0)
            {
                EnableMusic(eventData.Changed.GetValue());
            }
            else if (String.Compare(eventData.Changed.name, SfxSetting.name, StringComparison.OrdinalIgnoreCase) == 0)
            {
                EnableSfx(eventData.Changed.GetValue());
            }
        }

        private void OnAttenuateMusicEvent(AttenuateMusicEvent eventData)
        {
            // Example: an attenuate event with IsProspecting true puts every pair and the
            // prospecting pair into their attenuated snapshots. With IsProspecting false, the
            // pairs duck but the prospecting pair returns to unattenuated.
            if (eventData.Attenuate)
            {
                for (int i = 0; i < snapshotPairs.Length; ++i)
                {
                    SnapshotPair pair = snapshotPairs[i];
                    TransitionToSnapShot(pair.attenuatedSnapShot, pair.attenuationTransitionTime);
                }

                if (eventData.IsProspecting)
                {
                    TransitionToSnapShot(prospectingSnapshotPair.attenuatedSnapShot, prospectingSnapshotPair.attenuationTransitionTime);
                }
                else
                {
                    TransitionToSnapShot(prospectingSnapshotPair.unAttenuatedSnapShot, prospectingSnapshotPair.attenuationTransitionTime);
                }
            }
            else
            {
                for (int i = 0; i < snapshotPairs.Length; ++i)
                {
                    SnapshotPair pair = snapshotPairs[i];
                    TransitionToSnapShot(pair.unAttenuatedSnapShot, pair.attenuationTransitionTime);
                }

                // Un-attenuating always clears prospecting ducking as well, whatever IsProspecting
                // says.
                TransitionToSnapShot(prospectingSnapshotPair.unAttenuatedSnapShot, prospectingSnapshotPair.attenuationTransitionTime);
            }
        }

        private void OnChangeMusicTrackEvent(ChangeMusicTrackEvent eventData)
        {
            switch (eventData.Track)
            {
                case MusicTrack.Peace:
                    FadeToPeaceMusic();
                    break;

                case MusicTrack.Battle:
                    FadeToBattleMusic();
                    break;
            }

        }

        public void EnableMusic(bool value)
        {
            if (value)
            {
                // ClearFloat hands the parameter back to the mixer's snapshots instead of forcing
                // a value, so re-enabling restores whatever level the current snapshot sets.
                _masterMixer.ClearFloat(_musicVolumeExposed);
            }
            else
            {
                _masterMixer.SetFloat(_musicVolumeExposed, _minVolume);
            }
        }
        
        public void EnableSfx(bool value)
        {
            if (value)
            {
                _masterMixer.ClearFloat(_sfxVolumeExposed);
                _masterMixer.ClearFloat(_uiVolumeExposed);
                _masterMixer.ClearFloat(_trumpVolumeExposed);
            }
            else
            {
                // Muting SFX also mutes the UI and trump exposed parameters, so all three go
                // silent together.
                _masterMixer.SetFloat(_sfxVolumeExposed, _minVolume);
                _masterMixer.SetFloat(_uiVolumeExposed, _minVolume);
                _masterMixer.SetFloat(_trumpVolumeExposed, _minVolume);
            }
        }

        private void TransitionToSnapShot(AudioMixerSnapshot ss, float ssTransitionTime = 0.0f)
        {
            // Unity's overloaded null check also treats a destroyed snapshot as missing, so
            // unassigned or destroyed snapshots are skipped.
            if (ss != null)
            {
                ss.TransitionTo(ssTransitionTime);
            }
        }

        private void FadeToBattleMusic()
        {
            // All three snapshots must be assigned, but only the two battle-state ones are
            // transitioned.
            if (BattleMusic_Peace && BattleMusic_Battle && PeaceMusic_Battle)
            {
                BattleMusic_Battle.TransitionTo(transitionTime);
                PeaceMusic_Battle.TransitionTo(transitionTime);
            }
        }
        
        private void FadeToPeaceMusic()
        {
            // Requires all four snapshots but transitions only the two peace-state ones.
            if (BattleMusic_Peace && PeaceMusic_Peace && BattleMusic_Battle && PeaceMusic_Battle)
            {
                PeaceMusic_Peace.TransitionTo(transitionTime);
                BattleMusic_Peace.TransitionTo(transitionTime);
            }
        }
    }
}
