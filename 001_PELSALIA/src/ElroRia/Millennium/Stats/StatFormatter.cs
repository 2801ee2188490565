/*
 * Extends StatFormat with an id, a modifier type, a name and localisation settings, and derives
 * lower-case localisation keys from them. The two Set overloads copy the shared values from
 * another formatter, so one instance can be refilled in place from either a modifier or a plain
 * stat formatter.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millennium.Stats
{
	[Serializable]
	public class StatFormatter : StatFormat, IModifierStatFormatter, IStatFormatter, IStatFormat, IHasFormat, IHasFormatExceptions, IHasValueDirection
	{
		[JsonProperty(PropertyName = "Id", Required = Required.Always)]
		[SerializeField]
		private int _id;

		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		[JsonProperty(PropertyName = "Type")]
		[SerializeField]
		private StatModifierType _type;

		[JsonProperty(PropertyName = "NameId")]
		[SerializeField]
		private string _name;

		[JsonProperty(PropertyName = "CustomLocalisationKey")]
		[SerializeField]
		private string _customLocalizationKey;

		[JsonProperty(PropertyName = "LocalisationLabel")]
		[SerializeField]
		private string _localizationLabel;

		[JsonIgnore]
		public int Id
		{
			get
			{
				return _id;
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
		public string Name
		{
			get
			{
				return _name;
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
		public string LocalizationLabel
		{
			get
			{
				return _localizationLabel;
			}
		}

		/// <summary>
		/// With a label, the key is label, underscore and CustomKey, all lower-cased: label "Power"
		/// and name "Attack" with no custom key give "power_attack". Without a label the key is
		/// just CustomKey.
		/// </summary>
		[JsonIgnore]
		public string NameKey
		{
			get
			{
				bool hasValue = !string.IsNullOrEmpty(_localizationLabel);
				return (hasValue ? (_localizationLabel + "_" + CustomKey) : CustomKey).ToLower();
			}
		}

		/// <summary>
		/// Prefers the custom localisation key and falls back to the name when that key is null or
		/// empty.
		/// </summary>
		[JsonIgnore]
		public string CustomKey
		{
			get
			{
				bool hasValue = !string.IsNullOrEmpty(_customLocalizationKey);
				return (hasValue ? _customLocalizationKey : _name).ToLower();
			}
		}

		/// <summary>
		/// The format exception list is assigned by reference, so this formatter and the source
		/// share the same list object.
		/// </summary>
		public StatFormatter Set(IModifierStatFormatter statFormatter)
		{
			_id = statFormatter.Id;
			_type = statFormatter.Type;
			_format = statFormatter.Format();
			_formatExceptions = statFormatter.FormatExceptions;
			_valueDirection = statFormatter.ValueDirection;
			_name = statFormatter.Name;
			_customLocalizationKey = statFormatter.CustomLocalizationKey;
			_localizationLabel = statFormatter.LocalizationLabel;
			return this;
		}

		/// <summary>
		/// Sets the type to Unknown and leaves the custom localisation key and label as they were;
		/// call SetCustomLocalizationKey afterwards if a custom key is needed.
		/// </summary>
		public StatFormatter Set(IStatFormatter statFormatter)
		{
			_id = statFormatter.Id;
			_type = StatModifierType.Unknown;
			_format = statFormatter.Format();
			_formatExceptions = statFormatter.FormatExceptions;
			_valueDirection = statFormatter.ValueDirection;
			_name = statFormatter.Name;
			return this;
		}

		public StatFormatter SetCustomLocalizationKey(string customLocalizationKey)
		{
			_customLocalizationKey = customLocalizationKey;
			return this;
		}
	}
}
