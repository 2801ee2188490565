/*
 * Localization contract. It looks up text by string ID or LocalizationKey, with Hashtable or
 * params replacements. It also formats numbers, currency, percentages, durations and dates, and
 * checks whether a text exists.
 */
using System;
using System.Collections;
using System.Globalization;

namespace ElroRia.Moonshots.Shared
{
    public interface ILocalizationSystem
    {
        /// <summary>
        /// replacements defaults to null, so passing only the name is valid.
        /// </summary>
        string TextTo(string localizationName, Hashtable replacements = null);

        string Url(string textId);

        string Text(string textId);

        string Text(LocalizationKey key);

        string Text(string textId, Hashtable replacements);

        string Text(LocalizationKey key, Hashtable replacements);

        string Text(string textId, params object[] args);

        string Text(LocalizationKey key, params object[] args);

        /// <summary>
        /// decimalPrecision defaults to 0 for Number, Currency and Percentage alike.
        /// </summary>
        string Number(double number, int decimalPrecision = 0);

        string Currency(double number, int decimalPrecision = 0);

        string Percentage(double number, int decimalPrecision = 0);

        /// <summary>
        /// Duration and DateTime take seconds as a double or the matching System type; option is an
        /// untyped object defaulting to null.
        /// </summary>
        string Duration(double seconds, object option = null);

        string Duration(TimeSpan timeSpan, object option= null);

        string DateTime(double seconds, object option = null);

        string DateTime(System.DateTime dateTime, object option = null);

        bool Contains(string textId);

        bool Contains(LocalizationKey key);

        NumberFormatInfo CurrentNumberFormat { get; }
    }
}
