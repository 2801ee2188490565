/*
 * Describes a stat modifier item read from JSON: its type, source, categorization id, targets,
 * numeric value, display format with per-section overrides, value direction and localisation
 * settings. It implements the same formatter interfaces as StatFormatter, so it can be passed to
 * StatFormatter.Set to copy its display settings. Sectioned formats are resolved through
 * FormatException.Format with this item's own lazily built dictionary.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millennium.Stats
{
	[Serializable]
	public sealed class StatModifierWod : ItemWod, IModifierStatFormatter, IStatFormatter, IStatFormat, IHasFormat, IHasFormatExceptions, IHasValueDirection
	{
		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		[JsonProperty(PropertyName = "Type", Required = Required.Always)]
		[SerializeField]
		private StatModifierType _type;

		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		[JsonProperty(PropertyName = "ValueDirection", Required = Required.AllowNull)]
		[SerializeField]
		private ValueDirection _valueDirection;

		[JsonProperty(PropertyName = "Source", Required = Required.Always)]
		[SerializeField]
		private string _source;

		/// <summary>
		/// Required.Always makes deserialization fail when this key, Type, Source or TargetWodId is
		/// missing or null.
		/// </summary>
		[JsonProperty(PropertyName = "StatCategorizationWodId", Required = Required.Always)]
		public int StatCategorizationWodId;

		/// <summary>
		/// The JSON key TargetWodId holds a list of TargetWod objects, not a single id.
		/// </summary>
		[JsonProperty(PropertyName = "TargetWodId", Required = Required.Always)]
		public List<TargetWod> TargetWods;

		[JsonProperty(PropertyName = "Value")]
		[SerializeField]
		private double _value;

		[JsonProperty(PropertyName = "Format")]
		[SerializeField]
		private string _format;

		[JsonProperty(PropertyName = "CustomLocalisationKey")]
		[SerializeField]
		private string _customLocalizationKey;

		[JsonProperty(PropertyName = "FormatExceptions")]
		[SerializeField]
		private List<FormatException> _formatExceptions;

		[JsonProperty(PropertyName = "IsBaseStat")]
		public bool IsBaseStat;

		[JsonProperty(PropertyName = "LocalisationLabel")]
		[SerializeField]
		private string _localizationLabel;

		[JsonIgnore]
		private Dictionary<string, string> _formatExceptionDictionary;

		/// <summary>
		/// An absent Value key leaves this at 0, and the public setter lets code that holds the
		/// item replace the loaded number.
		/// </summary>
		[JsonIgnore]
		public double Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		[JsonIgnore]
		public StatModifierType Type
		{
			get
			{
				return _type;
			}
		}

		[JsonIgnore]
		public List<FormatException> FormatExceptions
		{
			get
			{
				return _formatExceptions;
			}
		}

		[JsonIgnore]
		public ValueDirection ValueDirection
		{
			get
			{
				return _valueDirection;
			}
		}

		[JsonIgnore]
		public string CustomLocalizationKey
		{
			get
			{
				return _customLocalizationKey;
			}
		}

		[JsonIgnore]
		public string Source
		{
			get
			{
				return _source;
			}
		}

		[JsonIgnore]
		public string LocalizationLabel
		{
			get
			{
				return _localizationLabel;
			}
		}

		public string Format()
		{
			return _format;
		}

		/// <summary>
		/// The override dictionary is built on the first call and reused afterwards, so the
		/// FormatExceptions list is read only once.
		/// </summary>
		public string Format(string section)
		{
			return FormatException.Format(section, this, ref _formatExceptionDictionary);
		}
	}
}
