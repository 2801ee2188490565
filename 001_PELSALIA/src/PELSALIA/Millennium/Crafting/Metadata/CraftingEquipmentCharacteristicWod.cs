/*
 * Links an equipment characteristic to its set, slot and subset ids and lists its core stat
 * targets. Every field is Required.Always, so a record missing any of them fails to deserialize.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;
using Newtonsoft.Json;

namespace PELSALIA.Millennium.Crafting.Metadata
{

    [Serializable]
    public sealed class CraftingEquipmentCharacteristicWod : ItemWod
    {
        [JsonProperty("EquipmentSetWodId", Required = Required.Always)]
        [SerializeField]
        public int EquipmentSetWodId;

        [JsonProperty("EquipmentSlotWodId", Required = Required.Always)]
        [SerializeField]
        public int EquipmentSlotWodId;

        [JsonProperty("EquipmentSubSetWodId", Required = Required.Always)]
        [SerializeField]
        public int EquipmentSubSetWodId;

        /// <summary>
        /// An empty list is still accepted; only a missing key or null fails.
        /// </summary>
        [JsonProperty("CoreStats", Required = Required.Always)]
        [SerializeField]
        public List<TargetWod> CoreStats;
    }
}
