/*
 * Formats a second count as clock text, and a DateTime tick count as date and time text.
 */
namespace ElroRia.Moonshots.Shared
{
	using System;
	using UnityEngine;

	public static class LongExtensions
	{
		public static string ToTimeString(this long seconds)
		{
			// From a full day upward, the day count and the localized day text go ahead of
			// HH:MM:SS.
			TimeSpan t = TimeSpan.FromSeconds(seconds);
			LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
			string daysString = localizationSystem.Text("d");

			return t.Days > 0 ? String.Format("{0}" + daysString + " {1:D2}:{2:D2}:{3:D2}", t.Days, t.Hours, t.Minutes, t.Seconds) : String.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		}

		public static string ToDateTimeString(this long ticks)
		{
			DateTime date = new DateTime(ticks);

			// The short date and long time patterns come from the current culture.
			return String.Format("{0} {1}", date.ToShortDateString(), date.ToLongTimeString());
		}
	}
}
