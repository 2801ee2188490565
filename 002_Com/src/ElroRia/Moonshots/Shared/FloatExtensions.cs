/*
 * Maps a float in 0..1 to a byte, and formats a second count as clock text.
 */
namespace ElroRia.Moonshots.Shared
{
	using System;
	using UnityEngine;

	public static class FloatExtensions
	{
		public static byte ToByte(this float number)
		{
			// The value is clamped first and then truncated: 0.5 gives 127 and 1 gives 255.
			return (byte)(Mathf.Clamp01(number) * 255f);
		}

		public static string ToTimeString(this float seconds)
		{
			TimeSpan t = TimeSpan.FromSeconds(seconds);
			LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
			string daysString = localizationSystem.Text("d");

			// The day count and localized day text appear only from a full day upward.
			return t.Days > 0 ? String.Format("{0}" + daysString + " {1:D2}:{2:D2}:{3:D2}", t.Days, t.Hours, t.Minutes, t.Seconds) : String.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		}
	}
}
