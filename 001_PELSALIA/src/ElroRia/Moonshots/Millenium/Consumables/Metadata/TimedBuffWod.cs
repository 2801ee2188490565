/*
 * Item metadata for a timed buff: a required stat effect, a required duration effect and an
 * exclusionary group number, each with its own optional format exceptions. FormatPrimary and
 * FormatSecondary each build section text from their own effect's format string and exception list
 * through the shared FormatException.Format helper.
 */
using PELSALIA.Millennium;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millennium.Stats;

namespace ElroRia.Moonshots.Millenium.Consumables.Metadata
{
    [Serializable]
    public sealed class TimedBuffWod : ItemWod
    {
        [JsonProperty("PrimaryEffect", Required = Required.Always)]
        public TargetStatEffect PrimaryEffect;

        [JsonProperty("SecondaryEffect", Required = Required.Always)]
        public DurationEffect SecondaryEffect;

        [JsonProperty("ExclusionaryGroup", Required = Required.Always)]
        public int ExclusionaryGroup;

        [JsonProperty("PrimaryEffectFormatExceptions", Required = Required.Default)]
        [UnityEngine.SerializeField]
        public List<global::ElroRia.Millennium.Stats.FormatException> PrimaryEffectFormatExceptions;

        [JsonProperty("SecondaryEffectFormatExceptions", Required = Required.Default)]
        [UnityEngine.SerializeField]
        public List<global::ElroRia.Millennium.Stats.FormatException> SecondaryEffectFormatExceptions;

        /// <summary>
        /// Not read from the JSON; ConsumablesSystem fills it after loading, from the resource its
        /// stat modifier raises.
        /// </summary>
        [JsonIgnore]
        public string ProductionType;

        /// <summary>
        /// Each effect has its own cache, passed by ref, so whatever the helper stores for one
        /// effect stays apart from the other's.
        /// </summary>
        [JsonIgnore]
        private Dictionary<string, string> _primaryFormatExceptionDictionary = null;
        [JsonIgnore]
        private Dictionary<string, string> _secondaryFormatExceptionDictionary = null;

        /// <summary>
        /// Uses only the primary effect's format string, exceptions and cache.
        /// </summary>
        public string FormatPrimary(string section)
        {
            return global::ElroRia.Millennium.Stats.FormatException.Format(section, PrimaryEffect.Format(), PrimaryEffectFormatExceptions, ref _primaryFormatExceptionDictionary);
        }

        /// <summary>
        /// Uses only the secondary duration effect's format string, exceptions and cache.
        /// </summary>
        public string FormatSecondary(string section)
        {
            return global::ElroRia.Millennium.Stats.FormatException.Format(section, SecondaryEffect.Format(), SecondaryEffectFormatExceptions, ref _secondaryFormatExceptionDictionary);
        }
    }
}
