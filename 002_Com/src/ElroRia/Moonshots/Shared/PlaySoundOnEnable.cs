/*
 * Plays one audio asset through the DynamicAudioSystem after delayTime seconds. This happens when
 * the object is enabled if isPlayOnEnable is set, or whenever PlaySound is called. It stops the
 * sound on destroy, and on disable when stopSoundWhenDisabled is set.
 */
namespace ElroRia.Moonshots.Shared
{
	using UnityEngine;

	public class PlaySoundOnEnable : MonoBehaviour
	{
		[SerializeField]
		private bool isPlayOnEnable = true;
		[SerializeField]
		private bool stopSoundWhenDisabled = true;

		[SerializeField]
		private AudioAsset audioAsset;
		[SerializeField]
		private bool isLoop;
		[SerializeField]
		private bool is3D;
		[SerializeField]
		private bool isFollow;
		[SerializeField]
		private float delayTime;
		[SerializeField]
		private Transform substituteTransform;

		private DynamicAudioSystem audioSystem;

		private void OnEnable()
		{
			if (isPlayOnEnable)
			{
				PlaySound();
			}

			audioSystem = Systems.Get<DynamicAudioSystem>();

			if (substituteTransform == null)
			{
				substituteTransform = transform;
			}
		}

		public void PlaySound(AudioAsset audioAsset)
		{
			this.audioAsset = audioAsset;

			PlaySound();
		}

		public void PlaySound()
		{
			if (audioAsset != null)
			{
				// Invoke defers the call, so OnEnable has already set audioSystem and
				// substituteTransform before PlayDelay reads them.
				Invoke("PlayDelay", delayTime);
			}
		}

		private void PlayDelay()
		{
			if (audioSystem != null)
			{
				// A transform is passed only for 3D sounds; isFollow is forwarded as is.
				audioSystem.Play(audioAsset, isLoop, is3D ? substituteTransform : null, isFollow);
			}
		}

		public void StopSound()
		{
			if (audioAsset != null)
			{
				audioSystem.Stop(audioAsset);
				if (IsInvoking("PlayDelay"))
				{
					// Without a name, CancelInvoke clears every pending Invoke on this component.
					CancelInvoke();
				}
			}
		}

		private void OnDisable()
		{
			if (stopSoundWhenDisabled)
			{
				StopSound();
			}
		}
		private void OnDestroy()
		{
			StopSound();
		}
	}
}
