/*
 * Plays audio assets through a pool of twenty AudioSources that AwakeSystem creates, mapping each
 * source to the asset it last played. Play gets a source from GetAudioSourceFor according to the
 * asset's multiple-instance policy, configures the source from the asset and starts it. A source
 * can be told to follow a Transform, and Update moves it each frame while it plays. Subclasses
 * also get mixer snapshot changes, repeating playback at a random interval and fade-out of looping
 * sources.
 */
namespace ElroRia.Moonshots.Shared
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Audio;

	public abstract class AudioSystem : MoonshotsMonoBehaviour, ISystem
	{
		public const string AUDIO_ASSETS_FOLDER = "AudioAssets";
		public const string DEFAULT_AUDIOSOURCE_NAME = "AudioSource";
		public const int MAX_SOUNDS = 20;
		public const float SNAP_SHOT_TRANSITION_DURATION = .5f;
		public const float AUDIOSOURCE_MIN_DISTANCE = 2;
		public const float DEFAULT_DOPPLER_LEVEL = 2f;

		[SerializeField]
		private AudioMixer m_masterMixer;
		/// <summary>
		/// Every pooled source is a key from creation. Its value is null until the source first
		/// plays, and after that it is the asset it last played, which stays after the sound ends.
		/// </summary>
		private Dictionary<AudioSource, AudioAsset> m_audioSources = new Dictionary<AudioSource, AudioAsset>();

		/// <summary>
		/// Holds sources that follow a Transform. An entry is dropped once its source stops playing
		/// or its target is destroyed.
		/// </summary>
		private List<AudioAndTarget> AudioSourcesAndTargets = new List<AudioAndTarget>();
		public AudioMixer MasterMixer
		{
			get
			{
				return m_masterMixer;
			}
		}
		public virtual void AwakeSystem()
		{
			this.CreateSoundHolders();
		}
		public virtual void PostAwakeSystem() { }

		private void Update()
		{
			UpdateAudioSourcesPositions();
		}

		protected void UpdateAudioSourcesPositions()
		{

			if (this.AudioSourcesAndTargets.Count > 0)
			{
				// Removals are collected first so the list is not changed while it is being
				// indexed.
				var forRemoval = new List<AudioAndTarget>();
				for (int i = 0; i < this.AudioSourcesAndTargets.Count; i++)
				{
					if (this.AudioSourcesAndTargets[i].audio)
					{
						if (this.AudioSourcesAndTargets[i].audio.isPlaying)
						{
							if (this.AudioSourcesAndTargets[i].target)
							{
								this.AudioSourcesAndTargets[i].audio.transform.position = this.AudioSourcesAndTargets[i].target.position;
							}
							else
							{
								forRemoval.Add(this.AudioSourcesAndTargets[i]);
							}
						}
						else
						{
							forRemoval.Add(this.AudioSourcesAndTargets[i]);
						}
					}
				}

				if (forRemoval.Count > 0)
				{
					for (int i = 0; i < forRemoval.Count; i++)
					{
						this.AudioSourcesAndTargets.Remove(forRemoval[i]);
					}
				}
			}
		}

		protected void CreateSoundHolders()
		{
			for (int i = 0; i < MAX_SOUNDS; i++)
			{
				GameObject clone = new GameObject(DEFAULT_AUDIOSOURCE_NAME);

				clone.transform.SetParent(this.transform, false);
				AudioSource source = clone.AddComponent<AudioSource>();
				source.playOnAwake = false;
				m_audioSources[source] = null;
			}
		}
		
		protected virtual void OnDestroy() { }

		protected void Stop(AudioAsset audioAsset)
		{
			// Stops every pooled source whose recorded asset is this one.
			foreach (KeyValuePair<AudioSource, AudioAsset> audioEntry in m_audioSources)
			{
				if (audioEntry.Value == audioAsset && audioEntry.Key != null)
				{
					audioEntry.Key.Stop();
				}
			}
		}

		protected AudioSource Play(AudioAsset audioToPlay, Vector3 target, bool loop = false)
		{
			if (audioToPlay != null)
			{
				AudioSource source = this.GetAudioSourceFor(audioToPlay);
				if (source != null)
				{
					return Play(audioToPlay, source, target, loop);
				}
			}

			return null;
		}

		protected AudioSource Play(AudioAsset audioToPlay, bool loop = false, Transform target = null, bool follow = false)
		{
			if (audioToPlay != null)
			{
				AudioSource source = this.GetAudioSourceFor(audioToPlay);
				// The follow entry is added after GetAudioSourceFor, which removes any earlier
				// entry for the same source, so the new entry is kept.
				if (follow && source != null && target != null)
				{
					AudioSourcesAndTargets.Add(new AudioAndTarget(source, target));
				}
				return Play(audioToPlay, source, target ? target.position : Vector3.zero, loop);
			}
			return null;
		}

		protected AudioSource Play(AudioAsset audioToPlay, AudioSource unityAudioSource, Vector3 target, bool loop = false)
		{
			if (audioToPlay != null)
			{
				if (unityAudioSource != null)
				{
					// The transform is reset before the new position is set because pooled sources
					// keep state from earlier sounds.
					unityAudioSource.transform.ResetTransform();
					unityAudioSource.transform.position = target;

					unityAudioSource.loop = loop;
					unityAudioSource.gameObject.name = audioToPlay.Name;
					unityAudioSource.clip = audioToPlay.GetClip();
					unityAudioSource.outputAudioMixerGroup = audioToPlay.MixerGroup;
					unityAudioSource.volume = audioToPlay.Volumen;
					unityAudioSource.pitch = audioToPlay.Pitch;
					unityAudioSource.playOnAwake = false;
					unityAudioSource.spatialBlend = audioToPlay.is3D ? 1f : 0;
					unityAudioSource.dopplerLevel = audioToPlay.hasDoppler ? DEFAULT_DOPPLER_LEVEL : 0f;
					unityAudioSource.minDistance = AUDIOSOURCE_MIN_DISTANCE;
					unityAudioSource.maxDistance = audioToPlay.MaxDiatance;
					unityAudioSource.rolloffMode = audioToPlay.audioRolloffMode;
					if (audioToPlay.isStartAtRandomPos)
					{
						// Starts at a random point in the clip, for example anywhere from 0 to 3
						// seconds into a 3-second clip.
						unityAudioSource.time = UnityEngine.Random.Range(0, unityAudioSource.clip.length);
					}

					unityAudioSource.PlayDelayed(audioToPlay.DelayTime);
					// Recording the asset lets Stop, GetPlayingInstance and the priority steal
					// find this source later. The timestamp feeds the AlwaysPlay repeat window.
					m_audioSources[unityAudioSource] = audioToPlay;
					audioToPlay.m_lastPlayedTime = Time.time;
				}

				return unityAudioSource;
			}

			return null;
		}

		protected AudioSource GetAudioSourceFor(AudioAsset audioToPlay)
		{
			AudioSource source = null;
			switch (audioToPlay.PlayPolicy)
			{
				case AudioAsset.MultipleInstancesPolicy.AlwaysPlay:
					// A request inside the no-repeat window gets no source. For example, an asset
					// played at 10.0 with NoRepeatDuration 0.5 is refused at 10.3 because 10.5 >
					// 10.3. A last time of 0 means the asset has never played.
					if (audioToPlay.m_lastPlayedTime + audioToPlay.NoRepeatDuration <= Time.time || audioToPlay.m_lastPlayedTime == 0)
					{
						source = FindFreeAudioSource(audioToPlay);
					}

					break;
				case AudioAsset.MultipleInstancesPolicy.DontPlay:
					source = GetPlayingInstance(audioToPlay) == null ? FindFreeAudioSource(audioToPlay) : null;
					break;
				// Reusing the playing source restarts the sound there instead of starting a second
				// instance.
				case AudioAsset.MultipleInstancesPolicy.OverrideExisting:
					source = GetPlayingInstance(audioToPlay);
					if (source == null)
					{
						source = FindFreeAudioSource(audioToPlay);
					}
					break;
				default:
					break;
			}

			// A source handed out again no longer follows the target of its previous sound.
			if (source != null)
			{
				AudioSourcesAndTargets.RemoveAll(entry => entry.audio == source);
			}
			return source;
		}


		/// <summary>
		/// First takes any source that is not playing. When all are busy, it steals the source in
		/// the same mixer group whose asset has the lowest Priority below the new asset's. For a
		/// new priority of 5 and playing priorities of 3 and 1, the bar drops to 3, then to 1, and
		/// the priority-1 source is returned. If no priority is lower, the result is null.
		/// </summary>
		protected AudioSource FindFreeAudioSource(AudioAsset asset)
		{
			AudioSource freeSource = null;
			foreach (AudioSource source in m_audioSources.Keys)
			{
				if (!source.isPlaying)
				{
					freeSource = source;
					break;
				}
			}

			if (freeSource == null)
			{
				int lowestPriority = asset.Priority;
				foreach (AudioSource source in m_audioSources.Keys)
				{
					if (m_audioSources[source].MixerGroup == asset.MixerGroup && m_audioSources[source].Priority < lowestPriority)
					{
						lowestPriority = m_audioSources[source].Priority;
						freeSource = source;
					}

				}
			}

			return freeSource;
		}

		protected AudioSource GetPlayingInstance(AudioAsset audioToPlay)
		{
			foreach (AudioSource source in m_audioSources.Keys)
			{
				if (m_audioSources[source] == audioToPlay && source.isPlaying)
				{
					return source;
				}
			}

			return null;
		}

		protected void ChangeSnapShot(AudioMixerSnapshot snapShot, float transitionDuration = SNAP_SHOT_TRANSITION_DURATION)
		{
			if (snapShot != null)
			{
				// The transition time is kept between 0 and 15 seconds.
				transitionDuration = Mathf.Clamp(transitionDuration, 0f, 15);
				snapShot.TransitionTo(transitionDuration);
			}

		}

		protected IEnumerator PlayRandomLoop(AudioAsset audioToPlay, float waitTime = 8)
		{
			// One interval is drawn per loop, between 80% and 120% of waitTime, and reused for
			// every repeat; for 8 it falls between 6.4 and 9.6 seconds.
			IEnumerator source = WaitForSeconds(audioToPlay, UnityEngine.Random.Range(waitTime * .8f, waitTime * 1.2f));
			if (audioToPlay != null && waitTime >= 0)
			{
				StartCoroutine(source);
			}

			// The enumerator is returned even when it was not started, so a caller can pass it to
			// StopCoroutine to end the loop.
			return source;
		}

		private IEnumerator WaitForSeconds(AudioAsset audioToPlay, float waitTime)
		{
			// Plays once at once, then again after each interval, until the coroutine is stopped.
			Play(audioToPlay);
			while (true)
			{
				yield return new WaitForSeconds(waitTime);
				Play(audioToPlay);
			}
		}

		public void FadeOutSource(AudioSource sourceToFadeOut, float fadeTime = 10)
		{
			if (sourceToFadeOut != null && sourceToFadeOut.loop)
			{
				StartCoroutine(FadeOutSourceCoroutine(sourceToFadeOut, fadeTime));
			}
		}

		private IEnumerator FadeOutSourceCoroutine(AudioSource sourceToFadeOut, float fadeTime = 10)
		{
			WaitForSeconds waitTime = new WaitForSeconds(Time.deltaTime);
			// The step is fixed from the starting volume. Volume 1, a frame time of 0.02 and a
			// fadeTime of 10 give 0.002 per step, or about 500 steps, so the fade takes roughly
			// fadeTime if frame times stay similar.
			float volumeDeduction = sourceToFadeOut.volume * (Time.deltaTime / fadeTime);
			while (sourceToFadeOut.volume > 0)
			{
				sourceToFadeOut.volume -= volumeDeduction;
				yield return waitTime;
			}
			sourceToFadeOut.Stop();
		}

		internal class AudioAndTarget
		{
			public AudioAndTarget(AudioSource audio, Transform target)
			{
				this.audio = audio;
				this.target = target;
			}

			public AudioSource audio { get; private set; }
			public Transform target { get; private set; }
		}
	}
}
