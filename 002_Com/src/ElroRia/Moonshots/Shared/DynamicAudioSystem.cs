/*
 * AudioSystem subclass whose public Play and Stop forward every argument unchanged to the base
 * implementation.
 */
using UnityEngine;


namespace ElroRia.Moonshots.Shared
{
    public class DynamicAudioSystem : AudioSystem
    {
        public AudioSource Play(AudioAsset audioToPlay, bool loop = false, Transform target = null, bool follow = false)
        {
            return base.Play(audioToPlay, loop, target, follow);
        }

        public void Stop(AudioAsset audioAsset)
        {
            base.Stop(audioAsset);
        }
    }
}
