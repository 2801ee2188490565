/*
 * Store entry for a consumable, read from JSON, naming the target store, the cost item and the
 * cost quantity, and exposing the cost as a quantity item.
 */
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Millenium.Consumables.Metadata
{
    [System.Serializable]
    public class ConsumableStoreWod
    {
        [JsonProperty("TargetStoreWodId", Required = Required.Always)]
        public int TargetStoreWodId = 0;
        [JsonProperty("TargetCostWodId", Required = Required.Always)]
        public int TargetCostWodId = 0;
        [JsonProperty("Quantity", Required = Required.Always)]
        public int Quantity;
        private IQuantityItemWod _genericCosts = null;

        [JsonIgnore]
        public IQuantityItemWod Costs
        {
            get
            {
                if (_genericCosts == null)
                {
                    _genericCosts = new QuantityItemWod(TargetCostWodId, Quantity);
                }

                return _genericCosts;
            }
        }
    }
}
