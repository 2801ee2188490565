/*
 * Plays randomly chosen clips from a serialized list in a loop that reschedules itself. Start
 * plays the first clip after initialTriggerDelay and then switches delay to delayTime, so every
 * later clip waits delayTime before playing. With more than one clip, a pick never repeats the
 * previous clip. An empty or missing list ends the loop.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    [RequireComponent(typeof(AudioSource))]
    public class MusicManager : MonoBehaviour
    {
        [SerializeField] private AudioClip[] audioClips;
        private float delay = 0.0f;
        [SerializeField] private float initialTriggerDelay = 5.0f;
        [SerializeField] private float delayTime = 120.0f;

        private AudioSource audioSource = null;
        private AudioClip lastClip = null;
        private AudioClip currentClip = null;
        private AudioClip nextClip = null;
        // Use this for initialization
        private void Start()
        {
            InitializeAudioSource();
            // With the defaults and a 60 s clip, the clip starts at 5 s and PlayMusic runs again
            // at 75 s, which schedules the next clip 120 s later.
            delay = initialTriggerDelay;
            PlayMusic();
            delay = delayTime;
        }

        private void InitializeAudioSource()
        {
            if (audioSource == null)
            {
                audioSource = GetComponent<AudioSource>();
            }
        }

        private void PlayMusic()
        {
            print("PlayMusic");
            // If the source is still playing, its clip is kept and PlayClip only warns; otherwise
            // a new clip is picked before currentClip is overwritten.
            currentClip = audioSource.isPlaying ? audioSource.clip : FindRandomClip();

            // A null clip means no clips are set; nothing is rescheduled then, so the loop ends.
            if (currentClip != null)
            {
                PlayClip(currentClip, delay);
                // Reschedules by method name, so renaming PlayMusic stops the loop. The next call
                // comes delay + clip length + 10 s from now. If the source is still playing then, PlayClip
                // only logs a warning.
                Invoke("PlayMusic", delay + currentClip.length + 10.0f);
            }
        }

        private AudioClip FindRandomClip()
        {
            if ((audioClips != null) && audioClips.Length > 0)
            {
                nextClip = audioClips[Random.Range(0, audioClips.Length)];
                // currentClip still holds the previous clip here, so a repeat is drawn again; with
                // a single clip that clip is returned as is.
                while (nextClip == currentClip && audioClips.Length > 1)
                {
                    print("looking for random clip");
                    nextClip = audioClips[Random.Range(0, audioClips.Length)];
                }
                return nextClip;
            }

            return null;
        }

        private void PlayClip(AudioClip audioClip, float delay = 0.0f)
        {
            if (!audioSource.isPlaying)
            {
                if (audioClip != null)
                {
                    print("PlayClip");
                    audioSource.clip = audioClip;
                    audioSource.PlayDelayed(delay);
                }
                else
                {
                    Debug.LogWarning("No audioCLip");
                }
            }
            else
            {
                Debug.LogWarning("Music is still playing, can't start new clip");
            }
        }
    }
}
