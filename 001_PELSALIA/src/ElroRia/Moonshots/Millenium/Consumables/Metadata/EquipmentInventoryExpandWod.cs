/*
 * Item metadata holding one required TargetStatEffect and optional format exceptions. Format
 * passes the effect's format string and the exceptions, with a section name, to the shared
 * FormatException.Format helper.
 */
using PELSALIA.Millennium;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Consumables.Metadata
{
    [Serializable]
    public sealed class EquipmentInventoryExpandWod : ItemWod
    {
        [JsonProperty("PrimaryEffect", Required = Required.Always)]
        public TargetStatEffect PrimaryEffect;

        [JsonProperty("PrimaryEffectFormatExceptions", Required = Required.Default)]
        [SerializeField]
        public List<global::ElroRia.Millennium.Stats.FormatException> PrimaryEffectFormatExceptions;

        /// <summary>
        /// Passed to the helper by ref, so whatever it stores here stays on this instance between
        /// calls.
        /// </summary>
        [JsonIgnore]
        private Dictionary<string, string> _formatExceptionDictionary = null;

        public string Format(string section)
        {
            return global::ElroRia.Millennium.Stats.FormatException.Format(section, PrimaryEffect.Format(), PrimaryEffectFormatExceptions, ref _formatExceptionDictionary);
        }
    }
}
