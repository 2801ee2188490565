/*
 * Describes one sound as an editable asset: its clip variations, volume, pitch and how often it is
 * skipped. It also holds the policy for overlapping plays, the rolloff mode and the maximum
 * distance. Its getters pick values from these settings, several of them at random on every read,
 * so callers should read each value once per play. GetClip keeps the index it last chose so that a
 * random pick does not repeat the same variation twice in a row. The serialized name is rewritten
 * from the asset's own name whenever it is serialized.
 */
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace ElroRia.Moonshots.Shared
{
    public class AudioAsset : ScriptableObject, ISerializationCallbackReceiver
    {
        //maximum distance 3d audio sources (non-ambients) can be heard - fallback if script doesn't assign rolloff
        public const float AUDIOSOURCE_MAX_DISTANCE_STANDARD = 160f;
        /// <summary>
        /// Maximum distance returned by MaxDiatance when the rolloff type is Log.
        /// </summary>
        public const float AUDIOSOURCE_MAX_DISTANCE_LOG = 80f;

        public enum MultipleInstancesPolicy
        {
            OverrideExisting,
            DontPlay,
            AlwaysPlay,
        }

        //the value is not directly used as the curve used on unity, the value will define the multipliers for the distance
        //standard = 0 log = 1 custom = 2
        public enum RollOffType
        {
            Standard,
            Log,
            Custom
        }

        //because we cannot get real time positions when we use dynamic_pan, we use this to store the last played position and also timestamp (to avoid high usage of memory)
        [HideInInspector]
        public float m_lastPlayedTime = 0;

        /// <summary>
        /// Overwritten with the asset object's name in OnBeforeSerialize, so any value typed in by
        /// hand does not last.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("The name we will use in the code to call this audio asset")]
        private string m_name;

        [SerializeField]
        [TooltipAttribute("List of audio variations for this sound")]
        private List<AudioClip> m_clipList = new List<AudioClip>();

        [SerializeField]
        [RangeAttribute(0, 2)]
        private float m_defaultVolume = 1;
        [SerializeField]
        [TooltipAttribute("The default group this Sound will play in")]
        private AudioMixerGroup m_MixerGroup;

        [SerializeField]
        [RangeAttribute(0.1f, 3)]
        private float m_defaultPitch = 1;

        [SerializeField]
        [TooltipAttribute("Whether the sound should be 3D sound or not")]
        private bool m_3D;

        [SerializeField]
        [TooltipAttribute("Whether the 3D sound has doppler effect")]
        private bool m_hasDoppler = false;

        [SerializeField]
        [TooltipAttribute("Start the clip in a random position, good for multiple loop sounds")]
        private bool m_isStartAtRandomPos;

        [SerializeField]
        [TooltipAttribute("This value will define the behaviour whenever we try to play a sound that is being already played.")]
        private MultipleInstancesPolicy m_multipleInstancesPlay = MultipleInstancesPolicy.DontPlay;

        [SerializeField]
        [RangeAttribute(0, 1)]
        [TooltipAttribute("Percentage of volume variation for this sound")]
        private float m_volumeVariation = 0;

        [SerializeField]
        [RangeAttribute(0, 12)]
        [TooltipAttribute("Amount of semitones variation to apply to the sound")]
        private float m_pitchVariation = 0;

        [SerializeField]
        [TooltipAttribute("Priority of the sound. The higher the value, the more important the sound is.")]
        private int m_priority = 0;

        [SerializeField]
        [RangeAttribute(0, 1)]
        [TooltipAttribute("Chances of NOT playing this sound")]
        private float m_skipProbability = 0;

        [SerializeField]
        [TooltipAttribute("To add randomness to delay time to avoid machine gun effect on constantly triggered sounds.")]
        private bool m_delayTimeRandomized;

        [SerializeField]
        [RangeAttribute(0, 15)]
        [TooltipAttribute("If the policy is set to ")]
        private float m_delayTime;

        [SerializeField]
        [RangeAttribute(0, 30)]
        [TooltipAttribute("When the policy is set to AlwaysPlay, this will determine")]
        private float m_noRepeatDuration = 0.1f;

        //index of the sound that was played most recently
        private int m_lastPlayedID = -5;

        [SerializeField]
        [TooltipAttribute("This value will define the roll off curve type.")]
        private RollOffType m_rollOffType;

        [SerializeField]
        [TooltipAttribute("Custom roll off needs to be enabled. Set maximum distance for the audio source")]
        [RangeAttribute(10, 200)]
        private float m_maxDistance = AUDIOSOURCE_MAX_DISTANCE_STANDARD;

        /// <summary>
        /// Resets the play timestamp each time the asset is enabled, so a value left over from
        /// earlier is not carried into the next session.
        /// </summary>
        private void OnEnable() {
            m_lastPlayedTime = 0;
        }

        public string Name {
            get { return m_name; }
        }

        public AudioMixerGroup MixerGroup {
            get { return m_MixerGroup; }
        }

        public bool is3D {
            get { return m_3D; }
        }

        public bool hasDoppler {
            get { return m_hasDoppler; }
        }

        public bool isStartAtRandomPos {
            get { return m_isStartAtRandomPos; }
        }

        /// <summary>
        /// Clamps the stored settings in place, then adds a uniform offset. For example, volume 1
        /// with variation 0.2 gives 0.8 to 1.2. The sum itself is not clamped, so it goes below
        /// zero when the variation is larger than the volume.
        /// </summary>
        public float Volumen {
            get {
                m_volumeVariation = Mathf.Clamp(m_volumeVariation, 0f, 1f);
                m_defaultVolume = Mathf.Clamp(m_defaultVolume, 0f, 2f);

                return m_defaultVolume + UnityEngine.Random.Range(-m_volumeVariation, m_volumeVariation);
            }
        }

        public float Pitch {
            get {
                m_pitchVariation = Mathf.Clamp(m_pitchVariation, 0f, 12f);

                //if pitch variation = 0 just return the default pitch.
                if (m_pitchVariation == 0) return m_defaultPitch;
                // The range reaches half as far down as up. With pitch 1 and variation 6 it runs
                // from 1 - 0.249 = 0.751 to 1 + 0.498 = 1.498, then is kept within 0.1 to 3.
                return Mathf.Clamp(UnityEngine.Random.Range(m_defaultPitch - 0.5f * m_pitchVariation * 0.083f, m_defaultPitch + 1f * m_pitchVariation * 0.083f), 0.1f, 3f);
            }
        }

        public int Priority {
            get { return m_priority; }
        }

        /// <summary>
        /// Each read draws a new number, so two reads in one expression are independent rolls.
        /// </summary>
        private float ThrowDice { get { return UnityEngine.Random.Range(0, 1f); } }

        public float SkipProbability { get { return m_skipProbability; } }

        public MultipleInstancesPolicy PlayPolicy { get { return m_multipleInstancesPlay; } }

        public float DelayTime {
            get {
                // Scales the delay by a random factor from 0.1 to 1, so a 2-second delay becomes
                // 0.2 to 2 seconds.
                if (m_delayTimeRandomized) { return m_delayTime * UnityEngine.Random.Range(0.1f, 1f); }
                else { return m_delayTime; }
            }
        }

        public float NoRepeatDuration {
            get { return m_noRepeatDuration; }
        }

        public AudioRolloffMode audioRolloffMode {
            get {
                // Only Log maps to logarithmic rolloff; Custom and Standard both use linear and
                // differ only in the distance MaxDiatance returns.
                switch (m_rollOffType) {
                    case (RollOffType.Log):
                        return AudioRolloffMode.Logarithmic;

                    case (RollOffType.Custom):
                    case (RollOffType.Standard):
                    default:
                        return AudioRolloffMode.Linear;
                }
            }
        }

        public float MaxDiatance {
            get {
                // Only Custom uses the inspector distance; Log and Standard return the fixed
                // constants.
                switch (m_rollOffType) {
                    case (RollOffType.Custom):
                        return m_maxDistance;

                    case (RollOffType.Log):
                        return AUDIOSOURCE_MAX_DISTANCE_LOG;

                    case (RollOffType.Standard):
                    default:
                        return AUDIOSOURCE_MAX_DISTANCE_STANDARD;
                }
            }
        }

        /// <summary>
        /// The first roll is never below 0, so the second roll decides: with skip probability 0.25
        /// a clip is chosen when it is at most 0.75, about 75% of the time. It returns null when
        /// the roll skips or the list is empty. With two or more clips and no id given, it redraws
        /// until the pick differs from the last one. With 3 clips and last index 1, only 0 or 2 is
        /// accepted, and the initial -5 never blocks the first pick.
        /// </summary>
        public AudioClip GetClip(int variationID = -1) {
            //Based on skip probability, decide whether the user can play this sound or not.
            if (ThrowDice >= 0f && ThrowDice <= 1f - SkipProbability) {
                //if there are more than one variations, randomly choose them
                if (m_clipList.Count >= 2) {
                    //checking for duplicate played clips
                    if (variationID == -1)
                    do {
                        variationID = UnityEngine.Random.Range(0, m_clipList.Count);
                    }
                    while (variationID == m_lastPlayedID);
                    else variationID = Mathf.Clamp(variationID, 0, m_clipList.Count - 1);

                    // An id passed in is clamped and recorded too, so an id of 7 with 3 clips
                    // plays index 2 and stops the next random pick from choosing 2.
                    m_lastPlayedID = variationID;
                    return m_clipList[variationID];
                }
                //else if there is only one clip, just return that clip
                else if (m_clipList.Count == 1) {

                    // With one clip both branches give index 0, because the integer
                    // Random.Range(0, 1) returns 0.
                    variationID = (variationID == -1) ? UnityEngine.Random.Range(0, m_clipList.Count) : Mathf.Clamp(variationID, 0, m_clipList.Count - 1);
                    return m_clipList[variationID];
                }
            }

            return null;
        }

        public void OnAfterDeserialize() { }

        /// <summary>
        /// Keeps Name in step with the asset's object name each time it is serialized.
        /// </summary>
        public void OnBeforeSerialize() {
            m_name = base.name;
        }
    }

}
