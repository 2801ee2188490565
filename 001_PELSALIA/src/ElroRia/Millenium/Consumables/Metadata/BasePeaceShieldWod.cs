/*
 * Item metadata loaded from JSON that holds one required DurationEffect and an optional list of
 * format exceptions. It builds display text for a given section by passing the effect's format
 * string and those exceptions to the shared FormatException.Format helper.
 */
using PELSALIA.Millennium;
using ElroRia.Millennium.Stats;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Metadata
{
    [System.Serializable]
    public class BasePeaceShieldWod : ItemWod
    {
        [JsonProperty("PrimaryEffect", Required = Required.Always)]
        public DurationEffect PrimaryEffect;

        [JsonProperty("PrimaryEffectFormatExceptions", Required = Required.Default)]
        [SerializeField]
        public List<global::ElroRia.Millennium.Stats.FormatException> PrimaryEffectFormatExceptions;

        [JsonIgnore]
        private Dictionary<string, string> _formatExceptionDictionary = null;

        public string Format(string section)
        {
            return global::ElroRia.Millennium.Stats.FormatException.Format(section, PrimaryEffect.Format(), PrimaryEffectFormatExceptions, ref _formatExceptionDictionary);
        }
    }
}
