/*
 * Holds crafting balancing tables for materials, qualities, equipment sets, subsets, slots,
 * characteristics, levels, blueprints and stats, each filled by Newtonsoft from the JSON key in
 * its JsonProperty and required to be present and non-null. IsAssetValid adds the rule that none
 * of the eleven tables may be empty, checking them in declaration order and stopping at the first
 * null or empty one.
 */
using ElroRia.Millenium.Balancing.Metadata;
using PELSALIA.Millennium.Crafting.Metadata;
using Newtonsoft.Json;
using UnityEngine;
using System.Collections;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Balancing/CraftingMetadata")]
    public class CraftingMetadata : JsonDataScriptable, IBalancingDataContainer
    {
        [JsonProperty(PropertyName = "CraftingMaterialCharacteristics", Required = Required.Always)]
        public CraftingMaterialCharacteristicWod[] CraftingMaterialCharacteristics;

        [JsonProperty(PropertyName = "CraftingMaterialsAndQualities", Required = Required.Always)]
        public CraftingMaterialQualityWod[] CraftingMaterialQualities;

        /// <summary>
        /// ItemWod serves three tables (families, subsets and slots), so their rows share one shape
        /// and are told apart only by the JSON key they came from.
        /// </summary>
        [JsonProperty(PropertyName = "CraftingMaterialFamilies", Required = Required.Always)]
        public ItemWod[] CraftingMaterialFamilies;

        [JsonProperty(PropertyName = "EquipmentSets", Required = Required.Always)]
        public CraftingEquipmentSetWod[] CraftingEquipmentSets;

        [JsonProperty(PropertyName = "EquipmentSubSets", Required = Required.Always)]
        public ItemWod[] CraftingEquipmentSubSets;

        [JsonProperty(PropertyName = "EquipmentSlots", Required = Required.Always)]
        public ItemWod[] CraftingEquipmentSlots;

        [JsonProperty(PropertyName = "EquipmentCharacteristics", Required = Required.Always)]
        public CraftingEquipmentCharacteristicWod[] CraftingEquipmentCharacteristics;

        [JsonProperty(PropertyName = "EquipmentLevels", Required = Required.Always)]
        public CraftingEquipmentLevelWod[] CraftingEquipmentLevels;

        [JsonProperty(PropertyName = "EquipmentBlueprints", Required = Required.Always)]
        public CraftingEquipmentBlueprintWod[] CraftingEquipmentBlueprints;
        
        [JsonProperty(PropertyName = "EquipmentStats", Required = Required.Always)]
        public CraftingEquipmentStatWod[] CraftingEquipmentStats;

        /// <summary>
        /// Key and field name differ here: the CraftingMaterialQualityCharacs table lands in
        /// CraftingMaterialQualityWeight, typed as blueprint quality rows.
        /// </summary>
        [JsonProperty(PropertyName = "CraftingMaterialQualityCharacs", Required = Required.Always)]
        public CraftingMaterialBlueprintQualityWod[] CraftingMaterialQualityWeight;

        public override bool IsAssetValid()
        {
            // Only emptiness is checked: a CraftingEquipmentStats array of length 0, for example,
            // makes the asset invalid even though JSON loading accepted it.
            return IsListValid(CraftingMaterialCharacteristics) &&
                   IsListValid(CraftingMaterialQualities) &&
                   IsListValid(CraftingMaterialFamilies) &&
                   IsListValid(CraftingEquipmentSets) &&
                   IsListValid(CraftingEquipmentSubSets) &&
                   IsListValid(CraftingEquipmentSlots) &&
                   IsListValid(CraftingEquipmentCharacteristics) &&
                   IsListValid(CraftingEquipmentLevels) &&
                   IsListValid(CraftingEquipmentBlueprints) &&
                   IsListValid(CraftingEquipmentStats) &&
                   IsListValid(CraftingMaterialQualityWeight);
        }

        /// <summary>
        /// A null collection or one with Count 0 is invalid; arrays qualify for this parameter
        /// through ICollection.
        /// </summary>
        private static bool IsListValid(ICollection toValidate)
        {
            return toValidate != null && toValidate.Count > 0;
        }

    }
}
