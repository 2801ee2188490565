using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Moonshots.Millenium.Buildings.Metadata
{
    /// <summary>
    /// One level of a building: the characteristic it belongs to, its construction time, costs,
    /// rewards, abilities and requirements, and the link to its next level.
    /// </summary>
    [Serializable]
    public sealed class BuildingWod : PurchaseWod, IBuildingWod, IPurchaseWod, IItemWod, ILevelWod
    {
        /// <summary>
        /// Unique id of building, where building characteristic Wod will be prundiced
        /// </summary>
        [JsonIgnore]
        public int CharacteristicId => _characteristicId;

        /// <summary>
        /// Construction time
        /// </summary>
        [JsonIgnore]
        public int ConstructionTime => _constructionTime;

        /// <summary>
        /// Upgrade Wod id if exist
        /// </summary>
        [JsonIgnore]
        public int NextLevelWodId => _upgradeId;

        /// <summary>
        /// Production type
        /// defines whether it is commercial, urban ore or goods uplifting building
        /// </summary>
        [JsonIgnore]
        public string ProductionType { get; set; }

        /// <summary>
        /// Level of building required to construct this building
        /// </summary>
        [JsonIgnore]
        public int Level => _level;

        /// <summary>
        /// Required.Always makes Json.NET reject data without this key. FormerlySerializedAs keeps
        /// assets saved under the old field name loading into this field.
        /// </summary>
        [JsonProperty(PropertyName = "TargetCharacteristicWodId",
            Required = Required.Always)]
        [SerializeField]
        [FormerlySerializedAs("CharacteristicId")]
        private int _characteristicId;

        /// <summary>
        /// Buofferings required to start construction
        /// </summary>
        [JsonIgnore]
        public QuantityItemWod[] ConsumableCosts => _consumableCosts;

        /// <summary>
        /// Rewards granted directly after construction
        /// </summary>
        [JsonIgnore]
        public List<IQuantityItemWod> Rewards =>
            _genericRewards ?? (_genericRewards = _rewards.ConvertAll(original => (IQuantityItemWod) original));

        /// <summary>
        /// Abilities granted after construction, can be multiple
        /// </summary>
        [JsonIgnore]
        public List<IQuantityItemWod> Abilities =>
            _genericAbilities ?? (_genericAbilities = _abilities.ConvertAll(original => (IQuantityItemWod) original));

        /// <summary>
        /// Global state requirements
        /// </summary>
        [JsonIgnore]
        public List<IActualRequirementWod> Requirements => _genericRequirements ??
                                                           (_genericRequirements =
                                                               _requirements.ConvertAll(
                                                                   original => (IActualRequirementWod) original));

        /// <summary>
        /// -1 is the field default and marks a level with no upgrade, so a missing NextUpgradeWodId
        /// means the last level.
        /// </summary>
        [JsonIgnore]
        public bool HasUpgrade => _upgradeId != -1;

        [JsonProperty(PropertyName = "NextUpgradeWodId")] [SerializeField] [FormerlySerializedAs("NextUpgradeWodId")]
        private int _upgradeId = -1;

        /// <summary>
        /// -1 is left when the key is absent, so it is distinct from a real zero construction time.
        /// </summary>
        [JsonProperty(PropertyName = "ConstructionTime")] [SerializeField] [FormerlySerializedAs("ConstructionTime")]
        private int _constructionTime = -1;

        [JsonProperty(PropertyName = "Level")] [SerializeField] [FormerlySerializedAs("Level")]
        private int _level = -1;

        /// <summary>
        /// Defaults to an empty array, so when the key is absent the costs can be enumerated
        /// without a null check.
        /// </summary>
        [JsonProperty(PropertyName = "ConsumableCosts")] [SerializeField]
        // ReSharper disable once InconsistentNaming
        QuantityItemWod[] _consumableCosts = new QuantityItemWod[0];

        [JsonProperty(PropertyName = "Rewards")] [SerializeField] [FormerlySerializedAs("Rewards")]
        private List<QuantityItemWod> _rewards;

        [JsonProperty(PropertyName = "Abilities")] [SerializeField] [FormerlySerializedAs("Abilities")]
        private List<QuantityItemWod> _abilities = new List<QuantityItemWod>();

        [JsonProperty(PropertyName = "Requirements")] [SerializeField] [FormerlySerializedAs("Requirements")]
        private List<ActualRequirementWod> _requirements = new List<ActualRequirementWod>();

        // Temporary solution to convert to interfaces
        private List<IQuantityItemWod> _genericRewards;
        private List<IQuantityItemWod> _genericAbilities;
        private List<IActualRequirementWod> _genericRequirements;

        public override string ToString()
        {
            // The opening bracket is never closed in this output.
            return $"[BuildingWod: id: {Id} name: {Name} info: {_characteristicId} level: {Level}";
        }
    }
}
