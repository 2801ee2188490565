/*
 * Equipment set record holding the requirements to unlock the set and its icon name. Both fields
 * must be present in the JSON.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;
using Newtonsoft.Json;

namespace PELSALIA.Millennium.Crafting.Metadata
{
    [Serializable]
    public sealed class CraftingEquipmentSetWod : ItemWod
    {
        [JsonProperty("Requirements", Required = Required.Always)]
        [SerializeField]
        public List<ActualRequirementWod> Requirements;

        [JsonProperty("Icon", Required = Required.Always)]
        [SerializeField]
        public string Icon;
    }
}
