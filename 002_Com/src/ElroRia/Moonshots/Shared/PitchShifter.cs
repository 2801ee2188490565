/*
 * Randomizes the starting pitch, and for listed sources also the playback position, then slowly
 * drifts one active source's pitch toward random targets. The drift moves 0.01 per step, with one
 * step every pitchShiftSpeed seconds, each step rescheduled by name with Invoke. When a target is
 * reached and more than one source is listed, a random source becomes active and may be reversed
 * by negating its pitch. The new target then keeps the sign of the active source's pitch.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class PitchShifter : MonoBehaviour
    {
        [SerializeField]
        private AudioSource[] audioSources;

        [SerializeField]
        [Range(0.5f, 0.9f)]
        private float minPitch = 0.5f;

        [SerializeField]
        [Range(2f, 5f)]
        private float pitchShiftSpeed = 3f;

        [SerializeField]
        private bool shiftPitch = true;

        [SerializeField]
        private bool randomizeStartingPitch = true;

        [SerializeField]
        private bool randomizeStartingPosition = true;

        float targetPitch;

        /// <summary>
        /// The source currently being drifted; ShiftPitch may swap it for another listed source.
        /// </summary>
        AudioSource audioSource;

        // Use this for initialization
        void Start()
        {
            // With no sources listed, the component's own AudioSource is used, and random starting
            // positions are applied only to listed sources.
            if (audioSources.Length == 0)
            {
                audioSource = GetComponent<AudioSource>();

                if (randomizeStartingPitch)
                {
                    RandomizeStartingPitch(audioSource);
                }

            }
            else
            {
                audioSource = audioSources[0];

                if (randomizeStartingPitch)
                {
                    foreach (AudioSource a in audioSources)
                    {
                        RandomizeStartingPitch(a);
                    }
                }

                if (randomizeStartingPosition)
                {
                    foreach (AudioSource a in audioSources)
                    {
                        RandomizeStartingPosition(a);
                    }
                }
            }

            if (audioSource != null)
            {

                if (shiftPitch)
                {
                    // Float Random.Range includes both bounds, so the target lies between minPitch
                    // and 1.
                    targetPitch = Random.Range(minPitch, 1);
                    ShiftPitch();
                }
            }
        }

        private void RandomizeStartingPitch(AudioSource audioSorceToChange)
        {
            audioSorceToChange.pitch = Random.Range(minPitch, 1);
        }

        private void ShiftPitch()
        {
            // The tolerance equals the step size, so stepping always ends inside it. From 0.70
            // toward 0.655 the pitch goes 0.69 down to 0.66, where the gap is 0.005.
            if (Mathf.Abs(audioSource.pitch - targetPitch) < 0.01f)
            {
                if (audioSources.Length > 1)
                {
                    // Integer Random.Range excludes the upper bound, so any index can come up,
                    // including the current source.
                    audioSource = audioSources[Random.Range(0, audioSources.Length)];

                    // Each reversal flips the sign, so a source picked twice plays forward again.
                    // Only clips with the DecompressOnLoad load type pass this check.
                    if (IsReversable())
                    {
                        // The new active source is the one reversed.
                        // Whether it may be reversed depends on its own clip.
                        ReverseAudioSource(audioSource);
                    }
                }

                // pitch / |pitch| is +1 or -1, which keeps the target on the source's side of
                // zero. A reversed source at -0.8 gets a target between -1 and -minPitch.
                targetPitch = Random.Range(minPitch, 1) * audioSource.pitch / Mathf.Abs(audioSource.pitch);
            }

            if (audioSource.pitch > targetPitch)
            {
                audioSource.pitch -= 0.01f;
            }

            else if (audioSource.pitch < targetPitch)
            {
                audioSource.pitch += 0.01f;
            }

            // pitchShiftSpeed is the delay between 0.01 steps, so larger values drift slower.
            // Going from 0.5 to 1 takes 50 steps, which is 150 s at the default 3.
            Invoke("ShiftPitch", pitchShiftSpeed);
        }

        private void RandomizeStartingPosition(AudioSource audioSorceToChange)
        {
            if (audioSorceToChange.clip != null)
            {
                // Playback starts at a random point between 0 and the clip length.
                audioSorceToChange.time = Random.Range(0, audioSorceToChange.clip.length);
            }
        }

        private void ReverseAudioSource(AudioSource audioSourceToChange)
        {
            audioSourceToChange.pitch *= -1f;
        }

        private bool IsReversable()
        {
            if (audioSource != null && audioSource.clip != null)
            {
                if (audioSource.clip.loadType == AudioClipLoadType.DecompressOnLoad)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
