/*
 * Maps an enemy base level to a scouting cost. JSON fills the private fields through their
 * JsonProperty attributes, and the read-only properties expose them while being ignored by
 * serialization.
 */
using UnityEngine;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public sealed class ScoutingCost : ItemWod
    {
        [JsonIgnore]
        public int EnemyBaseLevel => _enemyBaseLevel;
        [JsonIgnore]
        public QuantityItemWod Cost => _cost;

        [JsonProperty("EnemyBaseLevel", Required = Required.Default)]
        [SerializeField]
        private int _enemyBaseLevel;
            
        [JsonProperty("Cost", Required = Required.Default)]
        [SerializeField]
        private QuantityItemWod _cost;
    }
}
