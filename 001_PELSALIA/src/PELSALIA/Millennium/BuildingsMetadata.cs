/*
 * Holds building balancing tables that Newtonsoft reads from JSON, where Required.Always makes a
 * missing or null key fail deserialization, and exposes them as interface-typed arrays through
 * IBuildingBalanceData and the two slot properties. Each interface view is built lazily with
 * Array.ConvertAll on first access and cached in its private field, so later reads return the same
 * converted array without converting again. IsAssetValid always reports true, so no content check
 * happens here.
 */
using System;
using ElroRia.Millenium.Balancing;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "BuildingsMetadata", menuName = "ScriptableObjects/Balancing/BuildingsMetadata")]
    public class BuildingsMetadata : JsonDataScriptable, IBuildingBalanceData, IBalancingDataContainer
    {
        /// <summary>
        /// Private and without JsonProperty, so Newtonsoft skips this reference and
        /// _resourcesHolder below; SerializeField keeps both as Unity editor references.
        /// </summary>
        [SerializeField, NotNull] private StatsMetadata _statsMetadata;

        [SerializeField, NotNull] private GameConfigScriptable _resourcesHolder;

        [Header("Buildings"), SerializeField, JsonProperty(PropertyName = "BuildingCharacteristics", Required = Required.Always)]
        public BuildingCharacteristicWod[] BuildingCharacteristics;

        [SerializeField, JsonProperty(PropertyName = "BuildingLevels", Required = Required.Always)]
        public BuildingWod[] BuildingLevels;

        [SerializeField, JsonProperty(PropertyName = "MainBaseSlots", Required = Required.Always)]
        public BuildingSlotWod[] MainBaseSlots;
        [SerializeField, JsonProperty(PropertyName = "MainBaseSlotsInit", Required = Required.Always)]
        public MainBaseSlotWod[] MainBaseSlotsInit;
        
        /// <summary>
        /// The cache is filled once and never reset, so assigning a new BuildingCharacteristics
        /// array after the first read leaves this view returning the old elements; a null source
        /// array makes ConvertAll throw ArgumentNullException.
        /// </summary>
        IBuildingCharacteristicWod[] IBuildingBalanceData.BuildingCharacteristics => _buildingCharacteristicsCache ?? (_buildingCharacteristicsCache = Array.ConvertAll(BuildingCharacteristics, original => (IBuildingCharacteristicWod)original));
        private IBuildingCharacteristicWod[] _buildingCharacteristicsCache;

        IBuildingWod[] IBuildingBalanceData.BuildingLevels => _buildingLevelsCache ?? (_buildingLevelsCache = Array.ConvertAll(BuildingLevels, original => (IBuildingWod)original));
        private IBuildingWod[] _buildingLevelsCache;

        public IBuildingSlotWod[] BuildingSlots => _buildingSlotsCache ?? (_buildingSlotsCache = Array.ConvertAll(MainBaseSlots, original => (IBuildingSlotWod)original));
        private IBuildingSlotWod[] _buildingSlotsCache;

        public IBuildingSlotDataWod[] BuildingSlotsData => _buildingSlotsDataCache ?? (_buildingSlotsDataCache = Array.ConvertAll(MainBaseSlotsInit, original => (IBuildingSlotDataWod)original));
        private IBuildingSlotDataWod[] _buildingSlotsDataCache;
        
        public override bool IsAssetValid() => true;
    }
}
