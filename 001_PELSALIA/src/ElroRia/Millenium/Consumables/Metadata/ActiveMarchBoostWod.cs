/*
 * Deserialized march boost item whose primary effect text can be replaced by optional per-section
 * format exceptions.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millennium.Stats;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Metadata
{
    [System.Serializable]
    public class ActiveMarchBoostWod : ItemWod
    {
        [JsonProperty("PrimaryEffect", Required = Required.Always)]
        public TargetStatEffect PrimaryEffect;

        [JsonProperty("PrimaryEffectFormatExceptions", Required = Required.Default), SerializeField]
        public List<FormatException> PrimaryEffectFormatExceptions;

        [JsonIgnore]
        private Dictionary<string, string> _formatExceptionDictionary;

        /// <summary>
        /// Passes the cache by ref so FormatException.Format can assign the section lookup and keep
        /// it between calls.
        /// </summary>
        public string Format(string section)
        {
            return FormatException.Format(section, PrimaryEffect.Format(), PrimaryEffectFormatExceptions, ref _formatExceptionDictionary);
        }
    }
}
