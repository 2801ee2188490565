using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millenium.Units.Metadata
{
    /// <summary>
    /// Defines a combat asset within the game. 
    /// </summary>
    [System.Serializable]
    public abstract class CombatAssetWod : ItemWod
    {
        /// <summary>
        /// Every id field below is required in the metadata; only Requirements may be left out.
        /// </summary>
        [JsonProperty(PropertyName = "TargetClassWodId", Required = Required.Always)]
        public int TargetClassWodId;
        [JsonProperty(PropertyName = "Tier", Required = Required.Always)]
        public int Tier;
        [JsonProperty(PropertyName = "Costs", Required = Required.Always)]
        public List<QuantityItemWod> Costs;
        /// <summary>
        /// What are the requirements for unlocking this asset and how many are required.
        /// </summary>
        [JsonProperty(PropertyName = "Requirements", Required = Required.Default)]
        public List<ActualRequirementWod> Requirements;
        [JsonProperty(PropertyName = "Abilities", Required = Required.Always)]
        public List<QuantityItemWod> Abilities;
        [JsonProperty(PropertyName = "DefenseDamageWodId", Required = Required.Always)]
        public int DefenseDamageWodId;
        [JsonProperty(PropertyName = "FactorDamage", Required = Required.Always)]
        public List<TargetStatValue> FactorDamage;
        [JsonProperty(PropertyName = "DamageWeighting", Required = Required.Always)]
        public List<TargetStatValue> DamageWeighting;
        [JsonProperty(PropertyName = "HitPointsWodId", Required = Required.Always)]
        public int HitPointsWodId;
        [JsonProperty(PropertyName = "CostCoefWodId", Required = Required.Always)]
        public int CostCoefWodId;

        // The ID for the time it takes to complete the asset wod costs. Abstracted to accomodate the different time scalars.
        public abstract int AssetTrainingTimeWodId { get; }

        protected CombatAssetWod()
        {
        }

        /// <summary>
        /// Not tagged for JSON and left null until the owning system fills it.
        /// </summary>
        public CombatAssetStatistic StatisticData { get; set; }
    }
}
