/*
 * Blueprint balancing record deserialized from JSON; the JSON key "EquipmentWodId" fills
 * EquipmentCharacteristicWodId. With Newtonsoft's Required.Always, a record that lacks any field,
 * or has it null, fails to deserialize. SerializeField also exposes the fields to Unity.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;
using Newtonsoft.Json;

namespace PELSALIA.Millennium.Crafting.Metadata
{
    [Serializable]
    public sealed class CraftingEquipmentBlueprintWod : ItemWod
    {
        [JsonProperty("EquipmentWodId", Required = Required.Always)]
        [SerializeField]
        public int EquipmentCharacteristicWodId;

        [JsonProperty("MaxUses", Required = Required.Always)]
        [SerializeField]
        public int MaxUses;

        [JsonProperty("MaxDuration", Required = Required.Always)]
        [SerializeField]
        public int MaxDuration;

        [JsonProperty("Requirements", Required = Required.Always)]
        [SerializeField]
        public List<ActualRequirementWod> Requirements;
    }
}
