/*
 * Effect data read from JSON: a duration in seconds and a format string, both required.
 */
using ElroRia.Millennium.Stats;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class DurationEffect : IHasFormat
    {
        [JsonProperty("DurationSeconds", Required = Required.Always)]
        [SerializeField]
        private long _durationSeconds;

        [JsonProperty("Format", Required = Required.Always)]
        [SerializeField]
        private string _format;

        /// <summary>
        /// JsonIgnore stops this accessor from being written as a second key next to the private
        /// field.
        /// </summary>
        [JsonIgnore]
        public long DurationSeconds => _durationSeconds;

        public string Format()
        {
            return _format;
        }
    }
}
