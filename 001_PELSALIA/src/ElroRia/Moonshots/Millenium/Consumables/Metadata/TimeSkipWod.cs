/*
 * Item metadata holding one required TimeSkippedEffect, optional format exceptions and a required
 * type wod id. Format passes the effect's format string and the exceptions, with a section name,
 * to the shared FormatException.Format helper.
 */
using PELSALIA.Millennium;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Moonshots.Millenium.Consumables.Metadata
{
    [Serializable]
    public sealed class TimeSkipWod : ItemWod
    {
        [JsonProperty("PrimaryEffect", Required = Required.Always)]
        public TimeSkippedEffect PrimaryEffect;

        [JsonProperty("PrimaryEffectFormatExceptions", Required = Required.Default)]
        [UnityEngine.SerializeField]
        public List<global::ElroRia.Millennium.Stats.FormatException> PrimaryEffectFormatExceptions;

        /// <summary>
        /// A wod id, required in the JSON, that this class keeps but does not read itself.
        /// </summary>
        [JsonProperty("TypeWodId", Required = Required.Always)]
        public int TypeWodId;

        /// <summary>
        /// Passed to the helper by ref, so whatever it stores here stays on this instance between
        /// calls.
        /// </summary>
        [JsonIgnore]
        private Dictionary<string, string> _primaryFormatExceptionDictionary = null;

        public string Format(string section)
        {
            return global::ElroRia.Millennium.Stats.FormatException.Format(section, PrimaryEffect.Format(), PrimaryEffectFormatExceptions, ref _primaryFormatExceptionDictionary);
        }
    }
}
