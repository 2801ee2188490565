/*
 * Keeps an audio mixer wandering between snapshots. Each pass blends them with a random pair of
 * weights over a randomized fade time, then reschedules itself by name with Invoke after a
 * randomized pause. Start begins the loop only when a mixer and at least two snapshots are set.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace ElroRia.Moonshots.Shared
{
    public class Morphing : MonoBehaviour
    {
        [SerializeField]
        private AudioMixerSnapshot[] Snapshots;

        [SerializeField]
        private AudioMixer audioMixer;

        /// <summary>
        /// Read and cleared by the next pass, which then ends the loop. If it is set while no loop
        /// is running, it swallows the next start instead.
        /// </summary>
        private bool ToStop;

        [SerializeField]
        [Range(5f, 15f)]
        private float crossFadeTime = 10f;

        [SerializeField]
        [Range(10f, 30f)]
        private float timeBetweenCrossFades = 15f;

        // Use this for initialization
        void Start()
        {
            CheckAndStart();
        }

        public void CheckAndStart()
        {
            if (Snapshots != null && Snapshots.Length > 1 && audioMixer != null)
            {
                StartCrossFade();
            }
        }

        public void StopCrossFade()
        {
            ToStop = true;
        }

        private void StartCrossFade()
        {
            if (ToStop)
            {
                ToStop = false;
                return;
            }
            // A split of 0.3 gives weights 0.3 and 0.7. The fade lasts 10 to 15 s at the default
            // 10, and the next pass comes after 10.5 to 18 s at the default 15.
            float FirstSnapshotSplit = UnityEngine.Random.Range(0f, 1f);
            float[] Ratios = { FirstSnapshotSplit, 1f - FirstSnapshotSplit };
            audioMixer.TransitionToSnapshots(Snapshots, Ratios, crossFadeTime * UnityEngine.Random.Range(1f, 1.5f));


            Invoke("StartCrossFade", timeBetweenCrossFades * UnityEngine.Random.Range(0.7f, 1.2f));
        }
    }
}
