/*
 * Read-only requirement record holding a type id, a target id and a quantity, filled from JSON or
 * from Unity serialization. FormerlySerializedAs lets assets saved under the older public field
 * names still load into these private fields.
 */
using System;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Balancing.Metadata
{
    [Serializable]
    public sealed class ActualRequirementWod : IActualRequirementWod
    {
        [JsonProperty(PropertyName = "TypeWodId", Required = Required.Always)]
        [SerializeField]
        [FormerlySerializedAs("TypeId")]
        private int _typeId;

        [JsonProperty(PropertyName = "TargetWodId", Required = Required.Always)]
        [SerializeField]
        [FormerlySerializedAs("TargetId")]
        private int _targetId;

        /// <summary>
        /// Required.Default lets the key be missing, and then the quantity stays 0.
        /// </summary>
        [JsonProperty(PropertyName = "Quantity", Required = Required.Default)]
        [SerializeField]
        [FormerlySerializedAs("Quantity")]
        private int _quantity;

        [JsonIgnore]
        public int TypeId { get { return _typeId; } }
        [JsonIgnore]
        public int TargetId { get { return _targetId; } }
        [JsonIgnore]
        public int Quantity { get { return _quantity; } }
    }
}
