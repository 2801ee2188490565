/*
 * A stat value: required id and value, plus an optional display format, per-section format
 * exceptions, a name key and a value direction. Instances come from JSON or from protobuf Quantity
 * and Stat messages. Those constructors set only id and value, and the format fields stay empty.
 * Format(section) passes the work to FormatException.Format and hands it the cached dictionary by
 * reference, so that helper can build the cache and store it back in this instance.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;
using Newtonsoft.Json.Converters;
using FormatException = ElroRia.Millennium.Stats.FormatException;

namespace ElroRia.Millenium.Balancing.Metadata
{
    [Serializable]
    public sealed class ValueStat : IValueStat, IStatFormatter, IStatFormat, IHasFormat, IHasFormatExceptions, IHasValueDirection
    {
        /// <summary>
        /// StringEnumConverter reads the enum by name from a JSON string. If the key is absent, the
        /// field keeps the enum's default value.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "ValueDirection", Required = Required.Default)]
        [SerializeField]
        private ValueDirection _valueDirection;

        [JsonProperty(PropertyName = "Id", Required = Required.Always)]
        [SerializeField]
        private int _id;

        [JsonProperty(PropertyName = "Value", Required = Required.Always)]
        [SerializeField]
        private double _value;

        [JsonProperty(PropertyName = "Format", Required = Required.Default)]
        [SerializeField]
        private string _format;

        [JsonProperty(PropertyName = "FormatExceptions", Required = Required.Default)]
        [SerializeField]
        private List<FormatException> _formatExceptions;

        [JsonProperty(PropertyName = "NameId", Required = Required.Default)]
        [SerializeField]
        private string _name;

        /// <summary>
        /// Filled through the ref argument in Format(section) and kept between calls; excluded from
        /// JSON.
        /// </summary>
        [JsonIgnore]
        private Dictionary<string, string> _formatExceptionDictionary;

        public ValueStat()
        {

        }

        /// <summary>
        /// Amount is converted to double; the name, format and direction keep their defaults.
        /// </summary>
        public ValueStat(Com.Elroria.Millennium.Protobuf.Commons.Quantity fromQuantity)
        {
            this._id = fromQuantity.WodId;
            this._value = Convert.ToDouble(fromQuantity.Amount);
        }

        /// <summary>
        /// Copies only StatId and CurrentValue from the protobuf stat.
        /// </summary>
        public ValueStat(Com.Elroria.Millennium.Protobuf.Commons.Stat fromStat)
        {
            this._id = fromStat.StatId;
            this._value = fromStat.CurrentValue;
        }

        [JsonIgnore]
        public List<FormatException> FormatExceptions { get { return _formatExceptions; } }
        [JsonIgnore]
        public ValueDirection ValueDirection { get { return _valueDirection; } }
        [JsonIgnore]
        public int Id { get { return _id; } set { _id = value; } }
        [JsonIgnore]
        public double Value { get { return _value; } set { _value = value; } }
        [JsonIgnore]
        public string Name { get { return _name; } }

        /// <summary>
        /// Returns the raw format string, which is null when the key was absent and the object was
        /// not built another way.
        /// </summary>
        public string Format()
        {
            return _format;
        }

        /// <summary>
        /// The section string and this stat go to FormatException.Format, which picks the format
        /// for that section.
        /// </summary>
        public string Format(string section)
        {
            return FormatException.Format(section, this, ref _formatExceptionDictionary);
        }
    }
}
