/*
 * Formats a whole number of seconds as HH:MM:SS, with the day count and localized day text in
 * front from a full day upward.
 */
namespace ElroRia.Moonshots.Shared
{
	using System;
	using UnityEngine;

	public static class IntExtensions
	{
		public static string ToTimeString(this int seconds)
		{
			TimeSpan t = TimeSpan.FromSeconds(seconds);
			LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
			string daysString = localizationSystem.Text("d");

			// E.g. 3661 gives 01:01:01.
			return t.Days > 0 ? String.Format("{0}" + daysString + " {1:D2}:{2:D2}:{3:D2}", t.Days, t.Hours, t.Minutes, t.Seconds) : String.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		}
	}
}
