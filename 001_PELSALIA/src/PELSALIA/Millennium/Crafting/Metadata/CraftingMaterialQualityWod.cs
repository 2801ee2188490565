/*
 * Material record at one quality, tied to its characteristic. It gives the value the material adds
 * to a fusion and the cost of fusing it. Quality is a byte, and every key is required.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;
using Newtonsoft.Json;

namespace PELSALIA.Millennium.Crafting.Metadata
{
    [Serializable]
    public sealed class CraftingMaterialQualityWod : ItemWod
    {
        [JsonProperty("CharacteristicWodId", Required = Required.Always)]
        [SerializeField]
        public int CharacteristicWodId;

        [JsonProperty("Quality", Required = Required.Always)]
        [SerializeField]
        public byte Quality;

        [JsonProperty("FusionValue", Required = Required.Always)]
        [SerializeField]
        public int FusionValue;

        [JsonProperty("FusionCosts", Required = Required.Always)]
        [SerializeField]
        public int FusionCosts;
    }
}
