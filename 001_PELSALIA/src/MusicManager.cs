/*
 * Plays random clips from audioClips on the required AudioSource, one after another, and avoids
 * repeating the previous clip when there is more than one. The first clip starts after
 * initialTriggerDelay, and each PlayMusic call then reschedules itself with Invoke.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour
{
	

	[SerializeField]
	AudioClip[] audioClips;

	float delay;
	

	[SerializeField]
	float initialTriggerDelay = 5f;
	[SerializeField]
	float delayTime = 120f;
	 AudioSource audioSource;
	AudioClip lastClip;
	AudioClip currentClip;
	AudioClip nextClip;

	// Use this for initialization
	void Start (){
		InitializeAudioSource ();
		
		// Inside this first PlayMusic call, Invoke reads delay as 5 s; the field becomes delayTime
		// (120 s) only afterwards, for later calls.
		delay = initialTriggerDelay;
		
		PlayMusic ();
		delay = delayTime;
		

	}

	private void InitializeAudioSource ()
	{
		if(audioSource == null)
			audioSource = GetComponent<AudioSource> ();
	}


	void PlayMusic ()
	{
		print ("PlayMusic");

		currentClip = audioSource.isPlaying ? audioSource.clip : FindRandomClip ();

		// With no clips, the method returns without rescheduling, so no further call happens.
		if (currentClip != null) {
			
			PlayClip (currentClip, delay);

			// The next pick is scheduled ten seconds after the PlayDelayed delay plus the clip
			// length, so it arrives once the clip has finished playing.
			Invoke ("PlayMusic", delay + currentClip.length + 10f);
		}
	}

	AudioClip FindRandomClip ()
	{
		if (audioClips != null && audioClips.Length > 0)
		{
			nextClip = audioClips[Random.Range(0,audioClips.Length)];
			// At this point currentClip still holds the previous clip, so this reroll keeps it
			// from playing twice in a row.
			while(nextClip == currentClip && audioClips.Length > 1){
				print("looking for random clip");
				nextClip = audioClips[Random.Range(0,audioClips.Length)];
			}
			return nextClip;

		}else{
			return null;
		}
	}



	void PlayClip (AudioClip audioClip, float delay = 0)
	{
		if (!audioSource.isPlaying) {
			if (audioClip != null) {
				print ("PlayClip");
				audioSource.clip = audioClip;
				audioSource.PlayDelayed (delay);

			} else {
				Debug.LogWarning ("No audioCLip");
			}
		} else {
			Debug.LogWarning ("Musi is still playing, can't start new clip");
		}
	}
}
