/*
 * Effect data read from JSON: the number of seconds skipped and a format string, both required.
 */
using ElroRia.Millennium.Stats;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class TimeSkippedEffect : IHasFormat
    {
        [JsonProperty("TimeSkippedSeconds", Required = Required.Always)]
        [SerializeField]
        private long _timeSkippedSeconds;

        [JsonProperty("Format", Required = Required.Always)]
        [SerializeField]
        private string _format;

        /// <summary>
        /// The Newtonsoft attributes fill the private field, and this property only reads it;
        /// JsonIgnore keeps it from being serialized twice.
        /// </summary>
        [JsonIgnore]
        public long TimeSkippedSeconds => _timeSkippedSeconds;

        public string Format()
        {
            return _format;
        }
    }
}
