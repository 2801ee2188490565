/*
 * Effect data read from JSON: a target resource wod id, a whole-number value and a format string,
 * all required.
 */
using System;
using ElroRia.Millennium.Stats;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class TargetResourceEffect : IHasFormat
    {
        [JsonProperty("TargetResourceWodId", Required = Required.Always)]
        [SerializeField]
        private int _targetResourceWodId;

        [JsonProperty("Value", Required = Required.Always)]
        [SerializeField]
        private long _value;

        [JsonProperty("Format", Required = Required.Always)]
        [SerializeField]
        private string _format;

        /// <summary>
        /// The Newtonsoft attributes fill the private fields, and these accessors only read them;
        /// JsonIgnore keeps them from being serialized twice.
        /// </summary>
        [JsonIgnore]
        public int TargetResourceWodId => _targetResourceWodId;

        [JsonIgnore]
        public long Value => _value;

        public string Format()
        {
            return _format;
        }
    }
}
