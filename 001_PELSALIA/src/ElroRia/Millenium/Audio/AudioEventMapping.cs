/*
 * Serializable record linking a string-typed GameEvent trigger to an AudioAsset, plus a
 * description.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Audio
{
	[System.Serializable]
	public class AudioEventMapping
	{
		[Type(typeof(GameEvent))]
		public string EventTrigger; // Event that triggers the music

		public AudioAsset SoundToPlay;

		public string Description;
	}
}
