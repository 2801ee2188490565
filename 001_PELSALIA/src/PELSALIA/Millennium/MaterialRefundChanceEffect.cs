/*
 * Effect data read from JSON: a material refund chance boost and a format string, both required.
 */
using ElroRia.Millennium.Stats;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class MaterialRefundChanceEffect : IHasFormat
    {
        [JsonProperty("MaterialRefundChanceBoost", Required = Required.Always)]
        [SerializeField]
        private double _materialRefundChanceBoost;

        [JsonProperty("Format", Required = Required.Always)]
        [SerializeField]
        private string _format;

        /// <summary>
        /// The Newtonsoft attributes fill the private field, and this property only reads it;
        /// JsonIgnore keeps it from being serialized twice.
        /// </summary>
        [JsonIgnore]
        public double MaterialRefundChanceBoost => _materialRefundChanceBoost;

        public string Format()
        {
            return _format;
        }
    }
}
