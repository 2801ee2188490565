/*
 * Effect data read from JSON: a target stat wod id, a fractional value and a format string, all
 * required.
 */
using System;
using ElroRia.Millennium.Stats;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class TargetStatEffect : IHasFormat
    {
        [JsonProperty("TargetStatWodId", Required = Required.Always)]
        [SerializeField]
        private int _targetStatWodId;

        [JsonProperty("Value", Required = Required.Always)]
        [SerializeField]
        private double _value;

        [JsonProperty("Format", Required = Required.Always)]
        [SerializeField]
        private string _format;

        /// <summary>
        /// The Newtonsoft attributes fill the private fields, and these accessors only read them;
        /// JsonIgnore keeps them from being serialized twice.
        /// </summary>
        [JsonIgnore]
        public int TargetStatWodId => _targetStatWodId;

        [JsonIgnore]
        public double Value => _value;

        public string Format()
        {
            return _format;
        }
    }
}
