/*
 * Pairs a section name with a format string that overrides a stat's default format for that
 * section. The static Format overloads resolve the text for a section. On the first call they
 * build a section-to-format dictionary from a list of these pairs and store it through the
 * caller's ref argument. Later calls reuse it, so StatFormat and StatModifierWod each keep their
 * own cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millennium.Stats
{
	[Serializable]
	public class FormatException : IHasFormat
	{
		[Newtonsoft.Json.JsonProperty(PropertyName = "Format", Required = Newtonsoft.Json.Required.AllowNull)]
		[SerializeField]
		private string _format;

		[Newtonsoft.Json.JsonProperty(PropertyName = "Section", Required = Newtonsoft.Json.Required.AllowNull)]
		[SerializeField]
		private string _section;

		[Newtonsoft.Json.JsonIgnore]
		public string Section
		{
			get
			{
				return _section;
			}
		}

		public string Format()
		{
			return _format;
		}

		public static string Format<T>(string section, T statFormatter, ref Dictionary<string, string> formatExceptionDictionary) where T : IHasFormat, IHasFormatExceptions
		{
			return Format(section, statFormatter.Format(), statFormatter.FormatExceptions, ref formatExceptionDictionary);
		}

		public static string Format(string section, string format, List<FormatException> formatExceptions, ref Dictionary<string, string> formatExceptionDictionary)
		{
			// A null or empty section returns the default format without building the dictionary.
			if (string.IsNullOrEmpty(section))
			{
				return format;
			}
			if (formatExceptionDictionary == null)
			{
				formatExceptionDictionary = new Dictionary<string, string>();
				if (formatExceptions != null)
				{
					for (int i = 0; i < formatExceptions.Count; i++)
					{
						// When two entries share a section the later one wins. The list is read
						// only while the dictionary is first built, so later edits to the list are
						// not seen.
						formatExceptionDictionary[formatExceptions[i].Section] = formatExceptions[i].Format();
					}
				}
			}
			string result;
			if (formatExceptionDictionary.TryGetValue(section, out result))
			{
				return result;
			}
			return format;
		}

		public FormatException Set(string section, string format)
		{
			_section = section;
			_format = format;
			return this;
		}
	}
}
