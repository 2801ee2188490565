/*
 * Holds one level of a research item's metadata. Newtonsoft.Json reads it through the JsonProperty
 * names, and Unity's serializer reads the private fields, with FormerlySerializedAs accepting
 * older Unity field names. IResearchWod exposes the fields read-only, and each list getter builds
 * and caches an interface-typed copy of its concrete list on first read. Levels link through the
 * next-level id, where -1 marks the final level.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Research.Metadata
{
    [Serializable]
    public class ResearchWod : PurchaseWod, IResearchWod
    {
        [JsonProperty("TargetCharacteristicWodId"), SerializeField, FormerlySerializedAs("TargetCharacteristicWodId")] private int _targetCharacteristicWodId;
        [JsonProperty("Level"), SerializeField, FormerlySerializedAs("Level")] private int _level;
        [JsonProperty("NextResearchLevelWodId"), SerializeField, FormerlySerializedAs("NextResearchLevelWodId")] private int _nextResearchLevelWodId;
        /// <summary>
        /// The JSON key says seconds while the former Unity name is just "ResearchTime", so the two
        /// serializers fill this field from differently named data.
        /// </summary>
        [JsonProperty("ResearchTimeSeconds"), SerializeField, FormerlySerializedAs("ResearchTime")] private int _researchTime;
        [JsonProperty("Rewards"), SerializeField, FormerlySerializedAs("Rewards")] private List<QuantityItemWod> _rewards;
        [JsonProperty("Requirements"), SerializeField, FormerlySerializedAs("Requirements")] private List<ActualRequirementWod> _requirements;
        [JsonProperty("Abilities"), SerializeField, FormerlySerializedAs("Abilities")] private List<QuantityItemWod> _abilities;

        /// <summary>
        /// Lazy caches filled by the getters below. They stay null until first read, and JsonIgnore
        /// keeps them out of serialized output.
        /// </summary>
        [JsonIgnore]
        private List<IQuantityItemWod> _genericRewards;
        [JsonIgnore]
        private List<IQuantityItemWod> _genericCosts;
        [JsonIgnore]
        private List<IActualRequirementWod> _genericRequirements;
        [JsonIgnore]
        private List<IQuantityItemWod> _genericAbilities;

        #region Interface IResearchWod

        [JsonIgnore]
        public int TargetCharacteristicWodId
        {
            get { return _targetCharacteristicWodId; }
        }

        [JsonIgnore]
        public int Level
        {
            get { return _level; }
        }
        
        [JsonIgnore]
        public int NextLevelWodId
        {
            get { return _nextResearchLevelWodId; }
        }

        [JsonIgnore]
        public int ResearchTime
        {
            get { return _researchTime; }
        }

        [JsonIgnore]
        public List<IQuantityItemWod> Rewards
        {
            // The list is converted once and then reused, so changes to _rewards after the first
            // read do not show up here. _rewards must be non-null when this is first read.
            get { return _genericRewards ?? (_genericRewards = _rewards.ConvertAll(original => (IQuantityItemWod)original)); }
        }

        [JsonIgnore]
        public List<IActualRequirementWod> Requirements
        {
            get { return _genericRequirements ?? (_genericRequirements = _requirements.ConvertAll(original => (IActualRequirementWod)original)); }
        }

        [JsonIgnore]
        public List<IQuantityItemWod> Abilities
        {
            get { return _genericAbilities ?? (_genericAbilities = _abilities.ConvertAll(original => (IQuantityItemWod)original)); }
        }

        [JsonIgnore]
        public bool HasUpgrade
        {
            // Only the exact value -1 means no further level; any other id, including 0, counts as
            // an upgrade.
            get { return _nextResearchLevelWodId != -1; }
        }

        #endregion
    }
}
