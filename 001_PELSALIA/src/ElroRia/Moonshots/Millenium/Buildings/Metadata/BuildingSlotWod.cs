using System;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Buildings.Metadata
{
    /// <summary>
    /// A base slot whose SlotType selects which building characteristics may be placed in it.
    /// </summary>
    [Serializable]
    public sealed class BuildingSlotWod : ItemWod, IBuildingSlotWod, IItemWod
    {
        /// <summary>
        /// Slot type
        /// Slot of specific building types can be replaced 
        /// </summary>
        [JsonIgnore]
        public string SlotType => _slotType;

        /// <summary>
        /// The JSON key is "Type" while the property is SlotType, so renaming either side breaks
        /// loading.
        /// </summary>
        [JsonProperty(PropertyName = "Type")] [SerializeField]
        private string _slotType;
    }
}
