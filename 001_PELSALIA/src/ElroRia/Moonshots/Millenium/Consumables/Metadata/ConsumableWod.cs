/*
 * Metadata for one consumable: its content type and target, its tier and icons, optional store
 * entries and optional category ids.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Consumables.Metadata;

namespace ElroRia.Moonshots.Millenium.Consumables.Metadata
{
    [Serializable]
    public sealed class ConsumableWod : ItemWod
    {
        /// <summary>
        /// Some JSON keys differ from the field names: ConsumableContentTypeWodId,
        /// ConsumableCategoryWodId, ConsumableSubCategoryWodId and FlavorIcon.
        /// </summary>
        [JsonProperty("ConsumableContentTypeWodId", Required = Required.Always)]
        public int ContentTypeWodId = 0;
        [JsonProperty("TargetContentWodId", Required = Required.Always)]
        public int TargetContentWodId = 0;
        [JsonProperty("ActivableInInventory", Required = Required.Default)]
        public bool ActivableInInventory = false;
        [JsonProperty("Tier", Required = Required.Always)]
        public int Tier = 0;
        [JsonProperty("ConsumableStores", Required = Required.Default)]
        public List<ConsumableStoreWod> ConsumableStores = null;
        /// <summary>
        /// Optional; the value stays -1 when the JSON leaves the key out.
        /// </summary>
        [JsonProperty("ConsumableCategoryWodId", Required = Required.Default)]
        public int CategoryWodId = -1;
        [JsonProperty("ConsumableSubCategoryWodId", Required = Required.Default)]
        public int SubCategoryWodId = -1;
        /// <summary>
        /// The "None" default is seen only on instances built outside JSON loading, because the key
        /// is required there.
        /// </summary>
        [JsonProperty("CoreIcon", Required = Required.Always)]
        public string CoreIcon = "None";
        [JsonProperty("FlavorIcon", Required = Required.Always)]
        public string Flavor = "None";
    }
}
