/*
 * Holds one combat-asset stat read from metadata JSON and serves as its own IStatFormatter. Value
 * must be present in the JSON. Direction, format string and format exceptions are optional and
 * kept in private fields that Unity can serialize. Format() returns the raw format string.
 * Format(section) hands the lookup to the shared FormatException helper, passing a cached
 * dictionary by reference.
 */
using System.Collections.Generic;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using UnityEngine;
using FormatException = ElroRia.Millennium.Stats.FormatException;

namespace ElroRia.Millenium.Units.Metadata
{
    /**
     * Class for CombatAsset Statistics retrieved from Metadata.
     */
    [System.Serializable]
    public class CombatAssetStatWod : ItemWod, IStatFormatter
    {
        /// <summary>
        /// Required.Always makes Newtonsoft.Json throw during deserialization when the Value key is
        /// absent.
        /// </summary>
        [JsonProperty(PropertyName = "Value", Required = Required.Always)]
        public float Value;
        /// <summary>
        /// StringEnumConverter reads this enum from its member name in the JSON rather than from a
        /// number.
        /// </summary>
        [SerializeField, JsonProperty(PropertyName="ValueDirection", Required = Required.Default), JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        private ValueDirection _valueDirection;
        [SerializeField, JsonProperty(PropertyName="Format", Required = Required.Default)]
        private string _format;
        [SerializeField, JsonProperty(PropertyName="FormatExceptions", Required = Required.Default)]
        private List<FormatException> _formatExceptions;

        /// <summary>
        /// This field is excluded from JSON and passed by ref into FormatException.Format, so that
        /// helper can assign and reuse it across calls on this instance.
        /// </summary>
        [JsonIgnore]
        private Dictionary<string, string> _formatExceptionDictionary;

        public CombatAssetStatWod()
        {
        }

        // IStatFormat implementation
        [JsonIgnore]
        public List<FormatException> FormatExceptions => _formatExceptions;
        [JsonIgnore]
        public ValueDirection ValueDirection => _valueDirection;
        public string Format()
        {
            return _format;
        }

        public string Format(string section)
        {
            return Millennium.Stats.FormatException.Format(section, this, ref _formatExceptionDictionary);
        }
    }
}
