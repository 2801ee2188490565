/*
 * Holds five research trees, each as a triple of JSON-mapped arrays: levels as ResearchWod,
 * characteristics as ResearchCharacteristicWod and connector lines as
 * UnlockTreeCoordinateSequenceWod. Every key is Required.Always, so all fifteen tables must be
 * present and non-null for deserialization to succeed. IsAssetValid always returns true, so empty
 * trees are not rejected here.
 */
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.UnlockTree.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "ResearchMetadata", menuName = "ScriptableObjects/Balancing/ResearchMetadata")]
    public class ResearchMetadata : JsonDataScriptable, IBalancingDataContainer
    {
        /// <summary>
        /// Field names do not follow the keys for every tree: the Offense keys fill the Military
        /// fields, Prospecting fills Prospect, and Defense fills Traps, so search by key string
        /// when tracing where data comes from.
        /// </summary>
        [Header("Research"), JsonProperty(PropertyName = "ResearchOffenseLevels", Required = Required.Always)]
        public ResearchWod[] ResearchMilitaryLevels;

        [JsonProperty(PropertyName = "ResearchOffenseCharacs", Required = Required.Always)]
        public ResearchCharacteristicWod[] ResearchMilitaryCharacteristics;

        [JsonProperty(PropertyName = "ResearchOffenseConnectors", Required = Required.Always)]
        public UnlockTreeCoordinateSequenceWod[] ResearchMilitaryConnectorLines;

        [JsonProperty(PropertyName = "ResearchProspectingLevels", Required = Required.Always)]
        public ResearchWod[] ResearchProspectLevels;

        [JsonProperty(PropertyName = "ResearchProspectingCharacs", Required = Required.Always)]
        public ResearchCharacteristicWod[] ResearchProspectCharacteristics;

        [JsonProperty(PropertyName = "ResearchProspectingConnectors", Required = Required.Always)]
        public UnlockTreeCoordinateSequenceWod[] ResearchProspectConnectorLines;

        [JsonProperty(PropertyName = "ResearchEconomyLevels", Required = Required.Always)]
        public ResearchWod[] ResearchEconomyLevels;

        [JsonProperty(PropertyName = "ResearchEconomyCharacs", Required = Required.Always)]
        public ResearchCharacteristicWod[] ResearchEconomyCharacteristics;

        [JsonProperty(PropertyName = "ResearchEconomyConnectors", Required = Required.Always)]
        public UnlockTreeCoordinateSequenceWod[] ResearchEconomyConnectorLines;

        /// <summary>
        /// These Defense keys land in the Traps-named fields; if the fields are renamed, the key
        /// strings must stay as they are for loading to keep working.
        /// </summary>
        [JsonProperty(PropertyName = "ResearchDefenseLevels", Required = Required.Always)]
        public ResearchWod[] ResearchTrapsLevels;

        [JsonProperty(PropertyName = "ResearchDefenseCharacs", Required = Required.Always)]
        public ResearchCharacteristicWod[] ResearchTrapsCharacteristics;

        [JsonProperty(PropertyName = "ResearchDefenseConnectors", Required = Required.Always)]
        public UnlockTreeCoordinateSequenceWod[] ResearchTrapsConnectorLines;

        /// <summary>
        /// Crafting and Economy are the two trees whose field names keep the tree name used in
        /// their keys.
        /// </summary>
        [JsonProperty(PropertyName = "ResearchCraftingLevels", Required = Required.Always)]
        public ResearchWod[] ResearchCraftingLevels;

        [JsonProperty(PropertyName = "ResearchCraftingCharacs", Required = Required.Always)]
        public ResearchCharacteristicWod[] ResearchCraftingCharacteristics;

        [JsonProperty(PropertyName = "ResearchCraftingConnectors", Required = Required.Always)]
        public UnlockTreeCoordinateSequenceWod[] ResearchCraftingConnectorLines;

        public override bool IsAssetValid() => true;
    }
}
