/*
 * Plays sounds through the dynamic audio system, placed at a transform when set to 3D, and tracks
 * looping sounds by asset so that each asset has at most one tracked loop. PlayLoopSound starts a
 * loop only when none is tracked or the tracked one has stopped. The stop methods stop tracked
 * loops and forget them.
 */
namespace ElroRia.Millenium.Utils
{
    using System.Collections.Generic;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class AnimationSoundHelper : MonoBehaviour
    {
        #region Serialized fields

        [SerializeField]
        private bool is3D;

        [SerializeField]
        private bool isFollow;

        /// <summary>
        /// When left empty, OnEnable replaces it with this object's own transform.
        /// </summary>
        [SerializeField]
        private Transform substituteTransform;

        #endregion Serialized fields

        #region Private fields

        private readonly Dictionary<AudioAsset, AudioSource> LoopingSound = new Dictionary<AudioAsset, AudioSource>();

        #endregion Private fields

        #region Unity event functions

        private void OnEnable()
        {
            if (substituteTransform == null)
            {
                substituteTransform = transform;
            }
        }

        #endregion Unity event functions

        #region Public methods

        public void PlaySound(AudioAsset audioAsset)
        {
            PlaySound(audioAsset, false);
        }

        public AudioSource PlaySound(AudioAsset audioAsset, bool isLoop)
        {
            // 2D sounds pass a null transform, and isFollow is passed through unchanged.
            return Systems.Get<DynamicAudioSystem>().Play(audioAsset, isLoop, is3D ? substituteTransform : null, isFollow);
        }

        public void PlayLoopSound(AudioAsset audioAsset)
        {
            if (LoopingSound == null)
            {
                return;
            }
            if (LoopingSound.ContainsKey(audioAsset))
            {
                // A stopped tracked source is replaced by a fresh one and a playing one is left
                // alone, so repeated calls do not stack loops.
                if (!LoopingSound[audioAsset].isPlaying)
                {
                    LoopingSound[audioAsset] = PlaySound(audioAsset, true);
                }
            }
            else
            {
                LoopingSound.Add(audioAsset, PlaySound(audioAsset, true));
            }
        }

        public void StopLoopSound(AudioAsset audioAsset)
        {
            if (LoopingSound != null && LoopingSound.ContainsKey(audioAsset))
            {
                LoopingSound[audioAsset].Stop();
                LoopingSound.Remove(audioAsset);
            }
        }

        public void StopAllLoopSound()
        {
            if (LoopingSound != null)
            {
                foreach (var audioSource in LoopingSound.Values)
                {
                    audioSource.Stop();
                }

                LoopingSound.Clear();
            }
        }

        #endregion Public methods
    }
}
