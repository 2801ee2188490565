/*
 * A guidance entry pairing a target slot id with its 1-based priority, which
 * GetRecommendedBuildingSlots uses as an array index.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Buildings.Metadata
{
    [Serializable]
    public class RecommendedBuildingSlotOrder
    {
        [JsonIgnore]
        public int GuidanceOrder => _guidanceOrder;
        [JsonIgnore]
        public int TargetSlotWodId => _targetSlotWodId;
        
        /// <summary>
        /// Values should run from 1 to the list length without repeats: GuidanceOrder 2 fills index
        /// 1, and a repeat overwrites an earlier slot.
        /// </summary>
        [JsonProperty(PropertyName = "GuidanceOrder", Required = Required.Always)]
        [SerializeField]
        private int _guidanceOrder;
        
        [JsonProperty(PropertyName = "TargetSlotWodId", Required = Required.Always)]
        [SerializeField]
        private int _targetSlotWodId;
    }
}
