/*
 * Stores a stat's default format string, its per-section format overrides and its value direction,
 * all read from JSON. Format(section) delegates to FormatException.Format and passes a private
 * dictionary by reference. The overrides are indexed on the first sectioned call and looked up on
 * later ones. SetFormat and SetValueDirection return this so calls can be chained.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millennium.Stats
{
	[Serializable]
	public class StatFormat : IStatFormat, IHasFormat, IHasFormatExceptions, IHasValueDirection
	{
		[JsonProperty(PropertyName = "Format", Required = Required.AllowNull)]
		[SerializeField]
		protected string _format;

		[JsonProperty(PropertyName = "FormatExceptions", Required = Required.AllowNull)]
		[SerializeField]
		protected List<FormatException> _formatExceptions;

		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		[JsonProperty(PropertyName = "ValueDirection", Required = Required.AllowNull)]
		[SerializeField]
		protected ValueDirection _valueDirection;

		/// <summary>
		/// Built lazily by FormatException.Format and never serialized; nothing here resets it, so
		/// the overrides are fixed at the first Format(section) call.
		/// </summary>
		[JsonIgnore]
		private Dictionary<string, string> _formatExceptionDictionary;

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

		public string Format()
		{
			return _format;
		}

		public string Format(string section)
		{
			return FormatException.Format(section, this, ref _formatExceptionDictionary);
		}

		public StatFormat SetFormat(string format)
		{
			_format = format;
			return this;
		}

		public StatFormat SetValueDirection(ValueDirection valueDirection)
		{
			_valueDirection = valueDirection;
			return this;
		}
	}
}
