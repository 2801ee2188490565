/*
 * Holds hero balancing tables for levels, skill levels, skill characteristics and skill-tree
 * connector lines, each filled by Newtonsoft from a required JSON key; IsAssetValid always reports
 * true.
 */
using ElroRia.Millenium.Commons;
using ElroRia.Millenium.Commons.Metadata;
using ElroRia.Millenium.UnlockTree.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "HeroMetadata", menuName = "ScriptableObjects/Balancing/HeroMetadata")]
    public class HeroMetadata : JsonDataScriptable, IBalancingDataContainer
    {
        [Header("Hero"), JsonProperty(PropertyName = "HeroLevels", Required = Required.Always)]
        public HeroLevelWod[] HeroLevels;
        [JsonProperty(PropertyName = "HeroSkillLevels", Required = Required.Always)]
        public HeroSkillLevelWod[] HeroSkillLevels;
        [JsonProperty(PropertyName = "HeroSkillCharacteristics", Required = Required.Always)]
        public HeroSkillCharacteristicWod[] HeroSkillCharacteristics;
        /// <summary>
        /// Connector lines use the same UnlockTreeCoordinateSequenceWod rows as the research trees.
        /// </summary>
        [JsonProperty(PropertyName = "HeroSkillTreeConnectorLines", Required = Required.Always)]
        public UnlockTreeCoordinateSequenceWod[] HeroSkillTreeConnectorLines;

        public override bool IsAssetValid() => true;
    }
}
