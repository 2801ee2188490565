/*
 * Stat record with a might coefficient, a base core value and rounding step per quality, and a
 * scaling coefficient per level. Matching an entry to a quality or level means searching the lists
 * by their byte fields, because nothing here indexes them.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;
using Newtonsoft.Json;

namespace PELSALIA.Millennium.Crafting.Metadata
{
    [Serializable]
    public sealed class CraftingEquipmentStatWod : ItemWod
    {
        [JsonProperty("MightCoeficient", Required = Required.Always)]
        [SerializeField]
        public int MightCoeficient;

        [JsonProperty("DefaultStatPerQuality", Required = Required.Always)]
        [SerializeField]
        public List<CraftingEquipmentStatPerQualityWod> DefaultStatPerQuality;

        [JsonProperty("StatsLevelScalingValue", Required = Required.Always)]
        [SerializeField]
        public List<CraftingEquipmentStatScaleValueWod> StatsLevelScalingValue;
    }

    /// <summary>
    /// One entry per quality; Quality is a byte, so it ranges from 0 to 255.
    /// </summary>
    [Serializable]
    public sealed class CraftingEquipmentStatPerQualityWod
    {
        [JsonProperty("Quality", Required = Required.Always)]
        [SerializeField]
        public byte Quality;

        [JsonProperty("DefaultCoreStat", Required = Required.Always)]
        [SerializeField]
        public double DefaultCoreStat;

        /// <summary>
        /// StatRounding is deserialized as given.
        /// </summary>
        [JsonProperty("StatRounding", Required = Required.Always)]
        [SerializeField]
        public double StatRounding;
    }

    /// <summary>
    /// One scaling entry per equipment level; the JSON key "Coef" fills ScaleValueCoeficient.
    /// </summary>
    [Serializable]
    public sealed class CraftingEquipmentStatScaleValueWod
    {
        [JsonProperty("Level", Required = Required.Always)]
        [SerializeField]
        public byte Level;

        [JsonProperty("Coef", Required = Required.Always)]
        [SerializeField]
        public double ScaleValueCoeficient;
    }
}
