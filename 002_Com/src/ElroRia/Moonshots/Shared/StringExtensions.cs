namespace ElroRia.Moonshots.Shared
{
	using System;
	using UnityEngine;

	public static class StringExtensions
	{
		/// <summary>
		/// Returns last character of string
		/// </summary>
		/// <param name="value">The string to retrieve the last character from</param>
		/// <returns>The last character</returns>
		public static string Last(this string value)
		{
			// An empty string throws here.
			return value.Substring(value.Length - 1, 1);
		}

		/// <summary>
		/// Split the last substring to return
		/// </summary>
		/// <param name="value">The string</param>
		/// <param name="separator">The separator</param>
		/// <returns>Return the last string</returns>
		public static string SplitLast(this string value, string separator)
		{
			// With no separator LastIndexOf gives -1, so the substring starts at separator.Length
			// - 1.
			return value.Substring(value.LastIndexOf(separator, StringComparison.Ordinal) + separator.Length);
		}

		public static string ToFirstLetterUpper(this string text)
		{
			// Needs at least one character; the upper-casing follows the current culture.
			return text.Substring(0, 1).ToUpper() + text.Substring(1);
		}
	}
}
