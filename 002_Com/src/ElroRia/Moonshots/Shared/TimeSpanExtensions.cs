/*
 * Formats a TimeSpan as HH:MM:SS and leaves out whole days, so 25 hours shows as 01:00:00.
 */
namespace ElroRia.Moonshots.Shared
{
	using System;

	public static class TimeSpanExtensions
	{
		public static string ToFormattedString(this TimeSpan TimeSpan)
		{
			return String.Format("{0:D2}:{1:D2}:{2:D2}", TimeSpan.Hours, TimeSpan.Minutes, TimeSpan.Seconds);
		}
	}
}
