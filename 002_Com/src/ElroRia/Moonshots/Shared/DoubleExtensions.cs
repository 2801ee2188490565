/*
 * Formats numbers for display. Large quantities are shortened to about four significant digits
 * plus a magnitude suffix, whole quantities are shown fully grouped, and second counts become
 * clock text; it also offers range and near-equality tests. Formatting uses the localization
 * system's current number format unless a provider is passed, and the long overloads reuse the
 * double path.
 */
namespace ElroRia.Moonshots.Shared
{
	using System;

	public static class DoubleExtensions
	{
		private const string DAY_LOCALIZATION_STRING = "d";
		private const double SCALE_PER_VALUE = 1000d;
		private const int MAX_DIGITS_ALLOWED = 4;
		private const double MAX_NUMBER_DISPLAY = 1000d;
		private const double APPROXIMATELY_EPSILON = 0.00001;

		private const char ZERO_CHAR = '0';

		private const string FORMAT_NUMBER = "N";

		/// <summary>
		/// The index is the number of divisions by 1000 that were applied; index 0 is never
		/// appended.
		/// </summary>
		private static readonly string[] SCALES = { String.Empty, "K", "M", "B", "C", "D", "E", "F", "G", "H", "I", "J", "L" };


		public static string ToQuantityString(this double quantity)
		{
			return ToQuantityString(quantity, Systems.Get<ILocalizationSystem>().CurrentNumberFormat);
		}

		public static string ToQuantityString(this double quantity, IFormatProvider formatProvider)
		{
			double newQuantity = quantity;
			int currentScale = 0;
			int decimalNumbersAllowed = 0;

			int digits = CountDigitsForNumber(newQuantity);

			// Numbers of up to four digits print whole with the N0 format, e.g. 1234 grouped as
			// the provider dictates.
			if (digits > MAX_DIGITS_ALLOWED)
			{
				while (newQuantity >= MAX_NUMBER_DISPLAY)
				{
					newQuantity /= SCALE_PER_VALUE;
					currentScale++;
				}

				digits = CountDigitsForNumber((int)newQuantity);
				// The decimals fill the digits that remain: 1234567 becomes 1.234567 at scale 2
				// with 3 decimals, which prints as 1.235M.
				decimalNumbersAllowed = Math.Max(0, MAX_DIGITS_ALLOWED - digits);

				// A value that rounds up to the next step moves to the next suffix.
				if (Math.Round(newQuantity, decimalNumbersAllowed, MidpointRounding.AwayFromZero) >= MAX_NUMBER_DISPLAY)
				{
					// E.g. 999999.6 is 999.9996 at scale 1 and rounds to 1000.0, so it moves to
					// 0.9999996 at scale 2, prints as 1.000 and is trimmed to 1M.
					newQuantity /= SCALE_PER_VALUE;
					currentScale++;
					decimalNumbersAllowed = MAX_DIGITS_ALLOWED - 1;
				}
			}

			string resultText = newQuantity.ToString(FORMAT_NUMBER + decimalNumbersAllowed, formatProvider);
			resultText = StringWithoutTrailingZeroes(resultText, decimalNumbersAllowed);

			if (currentScale > 0 && currentScale < SCALES.Length)
			{
				resultText += SCALES[currentScale];
			}

			return resultText;
		}

		/// <summary>
		/// Drops trailing zeros among the last decimalNumbersAllowed characters, then drops the
		/// separator as well if the last remaining character is not a digit: 1.500 becomes 1.5, and
		/// 1.000 becomes 1.
		/// </summary>
		private static string StringWithoutTrailingZeroes(string resultText, int decimalNumbersAllowed)
		{
			int zeroes = 0;

			for (int i = 0; i < decimalNumbersAllowed; i++)
			{
				if (resultText[resultText.Length - 1 - i] == ZERO_CHAR)
				{
					zeroes++;
				}
				else
				{
					break;
				}
			}

			int digit;
			if (!int.TryParse(Convert.ToString(resultText[resultText.Length - 1 - zeroes]), out digit))
			{
				zeroes++;
			}

			resultText = resultText.Substring(0, resultText.Length - zeroes);
			return resultText;
		}

		private static int CountDigitsForNumber(double number)
		{
			double rNumber = Math.Abs(number);

			// Zero counts as one digit here, since Log10 of zero would be negative infinity.
			if (rNumber < double.Epsilon)
			{
				return 1;
			}

			// The result is the integer part of log10 plus one, so 1000 gives 4 and 999 gives 3.
			return (int)(Math.Log10(rNumber) + 1);
		}

		public static string ToQuantityStringFull(this double quantity)
		{
			return quantity.ToString("#,0", Systems.Get<ILocalizationSystem>().CurrentNumberFormat);
		}


		public static string ToQuantityString(this long quantity)
		{
			return ToQuantityString(quantity, Systems.Get<ILocalizationSystem>().CurrentNumberFormat);
		}

		public static string ToQuantityString(this long quantity, IFormatProvider formatProvider)
		{
			return ToQuantityString((double)quantity, formatProvider);
		}

		public static string ToQuantityStringFull(this long quantity)
		{
			return quantity.ToString("#,0", Systems.Get<ILocalizationSystem>().CurrentNumberFormat);
		}

		public static string ToTimeString(this double seconds)
		{
			TimeSpan t = TimeSpan.FromSeconds(seconds);

			if (t.Days > 0)
			{
				LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
				string daysString = localizationSystem.Text(DAY_LOCALIZATION_STRING);

				// A day or more puts the day count and the localized day text ahead of the hours,
				// e.g. 90061 seconds is 1 day and 01:01:01.
				return String.Format("{0}{4} {1:D2}:{2:D2}:{3:D2}", t.Days, t.Hours, t.Minutes, t.Seconds, daysString);
			}

			return String.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		}

		/// <summary>
		/// True when the number lies in the range, both ends included.
		/// </summary>
		public static bool Between(this double number, double min, double max)
		{
			return number >= min && number <= max;
		}

		public static bool Approximately(this double num1, double num2)
		{
			// The test is strict, so a difference of exactly 0.00001 or more is unequal.
			return Math.Abs(num2 - num1) < APPROXIMATELY_EPSILON;
		}
	}
}
