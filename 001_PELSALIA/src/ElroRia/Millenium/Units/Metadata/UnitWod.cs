/*
 * Unit metadata read from JSON. It adds time, cost, damage, load-capacity and march-speed ids to
 * the shared combat-asset fields. Its training-time id is the one the base type requires.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millenium.Units.Metadata
{
    /// <summary>
    /// Class for unit meta data. 
    /// </summary>
    [System.Serializable]
    public class UnitWod : CombatAssetWod
    {
        [JsonProperty(PropertyName = "TrainingTimeSecondsWodId", Required = Required.Always)]
        public int TrainingTimeWodId;
        [JsonProperty(PropertyName = "HealingTimeSecondsWodId", Required = Required.Always)]
        public int HealingTimeWodId;
        [JsonProperty(PropertyName = "HealingCosts", Required = Required.Always)]
        public System.Collections.Generic.List<QuantityItemWod> HealingCosts;
        [JsonProperty(PropertyName = "AttackDamageWodId", Required = Required.Always)]
        public int AttackDamageWodId;
        [JsonProperty(PropertyName = "ResourceLoadCapacityWodId", Required=Required.Always)]
        public int ResourceLoadCapacityWodId;
        /// <summary>
        /// The field names here differ from their JSON keys; renaming a field is safe, but changing
        /// the PropertyName breaks loading.
        /// </summary>
        [JsonProperty(PropertyName = "UnobtainiumLoadCapacityWodId", Required=Required.Always)]
        public int UbLoadCapacityWodId;
        [JsonProperty(PropertyName = "UnobtainiumExtractionRateCoefWodId", Required=Required.Always)]
        public int UbExtractionRateWodId;
        /// <summary>
        /// Bound to the JSON key TilesPerHourWodId, not to the field name.
        /// </summary>
        [JsonProperty(PropertyName = "TilesPerHourWodId", Required=Required.Always)]
        public int MarchTilesPerHourWodId;

        public UnitWod() { }

        public override int AssetTrainingTimeWodId
        {
            // Only the training time is returned here; HealingTimeWodId is a separate value and is
            // not used by this property.
            get { return this.TrainingTimeWodId; }
        }
    }
}
