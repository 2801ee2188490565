/*
 * Balancing record for one equipment level: its target characteristic, build time, material costs
 * and stat multipliers. The JSON key "TargetCharacteristicWodId" fills CharacteristicWodId. Level
 * is a byte, so values run from 0 to 255.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;
using Newtonsoft.Json;

namespace PELSALIA.Millennium.Crafting.Metadata
{
    [Serializable]
    public sealed class CraftingEquipmentLevelWod : PurchaseWod
    {
        [JsonProperty("Level", Required = Required.Always)]
        [SerializeField]
        public byte Level;

        [JsonProperty("TargetCharacteristicWodId", Required = Required.Always)]
        [SerializeField]
        public int CharacteristicWodId;

        /// <summary>
        /// Required.Default lets the key be absent, leaving the time at 0.
        /// </summary>
        [JsonProperty("CraftTimeSeconds", Required = Required.Default)]
        [SerializeField]
        public long CraftingTimeSeconds;

        [JsonProperty("MaterialCosts", Required = Required.Always)]
        [SerializeField]
        public List<QuantityItemWod> MaterialCosts;

        /// <summary>
        /// Optional like the build time, so the coefficient object can be null when the key is
        /// missing.
        /// </summary>
        [JsonProperty("EquipmentStatCoef", Required = Required.Default)]
        [SerializeField]
        public CraftingEquipmentStatCoeficients StatsCoeficients;
    }

    /// <summary>
    /// Its two multipliers are both Required.Always whenever the object is present.
    /// </summary>
    [Serializable]
    public class CraftingEquipmentStatCoeficients
    {
        [JsonProperty("CoreStats", Required = Required.Always)]
        [SerializeField]
        public double CoreStats;

        [JsonProperty("BonusStats", Required = Required.Always)]
        [SerializeField]
        public double BonusStats;
    }
}
