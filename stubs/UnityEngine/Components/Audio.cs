// Engine stand-in: sound components and the mixer. There is no audio output: a source is
// playing from Play until its clip's length has passed on the frame clock (or until Stop when
// it loops); the mixer keeps the values set on it and the snapshot it moved to.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_PlayOnAwake = true;
		[SerializeField] float m_SpatialBlend;
		[SerializeField] float m_DopplerLevel = 1f;
		[SerializeField] float m_MinDistance = 1f;
		[SerializeField] float m_MaxDistance = 500f;
		[SerializeField] AudioRolloffMode m_RolloffMode;
		[SerializeField] Audio.AudioMixerGroup m_OutputAudioMixerGroup;
		float _startTime = -1f;
		float _startOffset;

		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public float pitch { get => m_Pitch; set => m_Pitch = value; }
		public bool loop { get => m_Loop; set => m_Loop = value; }
		public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }
		public float spatialBlend { get => m_SpatialBlend; set => m_SpatialBlend = value; }
		public float dopplerLevel { get => m_DopplerLevel; set => m_DopplerLevel = value; }
		public float minDistance { get => m_MinDistance; set => m_MinDistance = value; }
		public float maxDistance { get => m_MaxDistance; set => m_MaxDistance = value; }
		public AudioRolloffMode rolloffMode { get => m_RolloffMode; set => m_RolloffMode = value; }
		public Audio.AudioMixerGroup outputAudioMixerGroup { get => m_OutputAudioMixerGroup; set => m_OutputAudioMixerGroup = value; }

		float Elapsed => (Time.time - _startTime) * m_Pitch + _startOffset;

		public bool isPlaying =>
			_startTime >= 0f && Time.time >= _startTime && m_Clip != null && (m_Loop || Elapsed < m_Clip.length);

		/// <summary>The play position in the clip, in seconds.</summary>
		public float time
		{
			get
			{
				if (!isPlaying || m_Clip.length <= 0f)
					return 0f;
				return Time.time < _startTime ? 0f : Elapsed % m_Clip.length;
			}
			set
			{
				_startOffset = value;
				if (_startTime >= 0f)
					_startTime = Time.time;
			}
		}

		public void Play()
		{
			_startTime = Time.time;
			_startOffset = 0f;
		}

		public void PlayDelayed(float delay)
		{
			_startTime = Time.time + delay;
			_startOffset = 0f;
		}

		/// <summary>
		/// This stub does nothing on PlayOneShot, and isPlaying stays as it was, unlike Unity,
		/// which plays the clip once alongside the source's own clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }

		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		public void Stop() => _startTime = -1f;

	}

	public sealed class AudioListener : Behaviour
	{
	}
}

namespace UnityEngine.Audio
{
	public partial class AudioMixer : Object
	{
		readonly Dictionary<string, float> _values = new Dictionary<string, float>();

		public AudioMixerSnapshot currentSnapshot { get; internal set; }

		/// <summary>
		/// This stub always returns true and keeps any name, unlike Unity, which returns false for
		/// a parameter that is not exposed.
		/// </summary>
		public bool SetFloat(string name, float value)
		{
			_values[name] = value;
			return true;
		}

		public bool ClearFloat(string name) => _values.Remove(name);

		/// <summary>Moves to the snapshot with the largest weight.</summary>
		public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
		{
			// timeToReach is ignored and the weights are not blended in this stub; Unity blends
			// the snapshots over that time.
			int best = -1;
			for (int i = 0; i < snapshots.Length && i < weights.Length; i++)
				if (best < 0 || weights[i] > weights[best])
					best = i;
			if (best >= 0)
				currentSnapshot = snapshots[best];
		}
	}

	public class AudioMixerSnapshot : Object
	{
		[SerializeField] AudioMixer m_AudioMixer;

		public AudioMixer audioMixer => m_AudioMixer;

		/// <summary>
		/// The move is immediate in this stub; timeToReach is ignored, while Unity transitions over
		/// that time.
		/// </summary>
		public void TransitionTo(float timeToReach)
		{
			if (m_AudioMixer != null)
				m_AudioMixer.currentSnapshot = this;
		}
	}

	public class AudioMixerGroup : Object
	{
		[SerializeField] AudioMixer m_AudioMixer;

		public AudioMixer audioMixer => m_AudioMixer;
	}
}
