/*
 * An instrument that a metronome calls on each beat. When the current pattern marks that beat, it
 * plays a random clip, optionally on only a percentage of beats, with random volume and, if
 * configured, random pitch. Awake validates the patterns, clips and AudioSource; until all of them
 * pass, Play and Stop do nothing. A pattern is picked at random at startup and can later be
 * changed by index or at random.
 */
namespace ElroRia.Moonshots.Shared
{
	using UnityEngine;

	[RequireComponent(typeof(AudioSource))]
	public class Sampler : MonoBehaviour, IInstrument
	{
		#region Settings

		[Header("Play Settings")]
		[Range(1, 32)]
		public int RepeatEveryXBar = 1;
		[SerializeField, Range(1, 100)]
		private int TriggerPercentage = 100;
		[SerializeField, Range(0.4f, 1.0f)]
		private float minRandomPitch = 1;

		#endregion

		#region Vars

		[Header("Samples")]
		[SerializeField]
		private AudioClip[] audioClips;

		[Header("Pattern")]
		[SerializeField]
		private Pattern[] patterns;
		[SerializeField]
		public bool randomizePattern;

		private Pattern currentPattern;
		private bool checkPassed;
		private AudioSource audioSource;
		private AudioClip currentClip;

		#endregion

		#region Unity methods

		private void Awake()
		{
			InitialCheck();
		}

		#endregion

		#region Metronome

		public void Play(int currentBeat)
		{
			if (!checkPassed)
				return;

			// Beats are 1-based: beat 1 reads beats[0].
			if (currentPattern && currentPattern.beats[currentBeat - 1])
			{
				if (TriggerPercentage == 100)
				{
					PlaySample();
				}
				else
				{
					// Random.Range with ints excludes the upper bound, so the roll is 1 to 100; a
					// percentage of 50 triggers on 50 of 100 rolls.
					if (Random.Range(1, 101) <= TriggerPercentage)
						PlaySample();
				}
			}
		}

		public void PlaySample()
		{
			RandomizeClip();

			if (currentClip != null)
			{
				// Pitch changes only when a lower bound below 1 is set; e.g. 0.7 gives a pitch
				// between 0.7 and 1, and otherwise the source keeps its pitch.
				if (minRandomPitch != 1)
				{
					audioSource.pitch = Random.Range(minRandomPitch, 1);
				}

				// Each hit is played at a random volume scale between 0.6 and 1.
				audioSource.PlayOneShot(currentClip, Random.Range(0.6f, 1f));
			}
		}

		public void Stop()
		{
			if (!checkPassed)
				return;
			audioSource.Stop();
		}
		#endregion

		/// <summary>
		/// Set new audioclip from random index
		/// </summary>
		public void RandomizeClip()
		{
			// The int overload of Random.Range excludes the upper bound, so any index from 0 to
			// Length-1 can be picked.
			currentClip = audioClips[Random.Range(0, audioClips.Length)];
		}

		/// <summary>
		/// Initial check
		/// </summary>
		private void InitialCheck()
		{
			if (patterns.Length == 0)
			{
				Debug.LogWarning("Pattern list is empty");
				return;
			}
			// A pattern is picked before the clips are checked, so an empty clip list still leaves
			// a current pattern while checkPassed stays false.
			ChangePattern();

			if (audioClips == null || audioClips.Length == 0)
			{
				Debug.LogWarning("AudioClip list is empty");
				return;
			}
			RandomizeClip();

			audioSource = GetComponent<AudioSource>();

			if (audioSource == null)
			{
				Debug.LogWarning("Need at least 1 AudioSource");
				return;
			}

			checkPassed = true;
		}

		/// <summary>
		/// Set new pattern from given list
		/// </summary>
		/// <param name="newPattern"></param>
		public void ChangePattern(int newPattern)
		{
			// An index at or past the end logs a warning and keeps the current pattern.
			if (newPattern >= patterns.Length)
			{
				Debug.LogWarning("Pattern doesn't exist in list");
				return;
			}
			currentPattern = patterns[newPattern];
		}

		/// <summary>
		/// Set new random pattern
		/// </summary>
		public void ChangePattern()
		{
			currentPattern = patterns[Random.Range(0, patterns.Length)];
		}
	}
}
