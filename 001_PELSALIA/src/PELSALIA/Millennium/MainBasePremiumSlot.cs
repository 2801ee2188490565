/*
 * Metadata for a premium main-base slot, naming the slot it targets and the consumable costs of
 * using it.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class MainBasePremiumSlot : ItemWod
    {
        /// <summary>
        /// Both fields are required, so JSON missing either one fails to load.
        /// </summary>
        [JsonProperty(PropertyName = "SlotWodId", Required = Required.Always)]
        public int TargetSlotWodId;
        
        /// <summary>
        /// Cost for use slot
        /// </summary>
        [JsonProperty(PropertyName = "ConsumableCosts", Required = Required.Always)]
        public QuantityItemWod[] ConsumableCosts;
    }
}
