using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Buildings.Metadata
{
    /// <summary>
    /// Building type data: the slot type it occupies, quantity bounds and the suggested slot order,
    /// read from JSON or from serialized assets.
    /// </summary>
    [Serializable]
    public sealed class BuildingCharacteristicWod : ItemWod, IBuildingCharacteristicWod, IItemWod
    {
        /// <summary>
        /// Building slot reserved for this building
        /// </summary>
        [JsonIgnore]
        public string SlotType => _slotType;

        /// <summary>
        /// Maximum number of buildings which can be build
        /// </summary>
        [JsonIgnore]
        public int MaxQuantity => _maxQuantity;

        /// <summary>
        /// Minimum number of building quantity in home base
        /// </summary>
        [JsonIgnore]
        public int MinQuantity => _minQuantity;

        /// <summary>
        /// Names of building
        /// </summary>
        [JsonIgnore]
        public string Names => Systems.Get<IAffixesHolder>().Affixes.Name.Format(Name);

        /// <summary>
        /// Description of building
        /// </summary>
        [JsonIgnore]
        public string Description => Systems.Get<IAffixesHolder>().Affixes.Description.Format(Name);

        /// <summary>
        /// Icon of item Wod
        /// </summary>
        [JsonIgnore]
        public string IconId => Systems.Get<IAffixesHolder>().Affixes.BuildingLevelIcon.Format(Name);
        /// <summary>
        /// Built straight from Name rather than from the affix formats used by the other display
        /// ids.
        /// </summary>
        [JsonIgnore]
        public string IconSquaredId => $"{Name}_visual01_iconlist";

        /// <summary>
        /// Guidance to specific slots
        /// Should not be used
        /// </summary>
        [JsonIgnore]
        public IList<RecommendedBuildingSlotOrder> GetRawRecommendedBuildingSlots
            => _recommendedBuildingSlots ?? new List<RecommendedBuildingSlotOrder>(0);

        /// <summary>
        /// Transform building orders to array of guidance building slots by their priority.
        /// </summary>
        public int[] GetRecommendedBuildingSlots()
        {
            // Without recommended slots this returns an empty array, so callers can iterate the
            // result without a null check.
            if (_recommendedBuildingSlots != null)
            {
                int[] slots = new int[_recommendedBuildingSlots.Count];

                for (int i = 0; i < _recommendedBuildingSlots.Count; i++)
                {
                    RecommendedBuildingSlotOrder order = _recommendedBuildingSlots[i];
                    // GuidanceOrder is treated as one-based and used as the array position. For
                    // example, orders 1, 2 and 3 fill slots[0], slots[1] and slots[2]. An order of
                    // 0 or above the list count throws IndexOutOfRangeException, and two entries
                    // with the same order leave a later one overwriting an earlier one and a zero
                    // gap.
                    slots[order.GuidanceOrder - 1] = order.TargetSlotWodId;
                }

                return slots;
            }

            return new int[0];
        }

        [JsonProperty(PropertyName = "SlotType")] [SerializeField]
        private string _slotType;

        [JsonProperty(PropertyName = "MaxQuantity")] [SerializeField]
        private int _maxQuantity;

        [JsonProperty(PropertyName = "MinQuantity")] [SerializeField]
        private int _minQuantity;

        [JsonProperty(PropertyName = "RecommendedBuildingSlots")] [SerializeField]
        private List<RecommendedBuildingSlotOrder> _recommendedBuildingSlots;
    }
}
