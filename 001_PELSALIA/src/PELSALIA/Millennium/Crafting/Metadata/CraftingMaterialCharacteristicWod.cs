/*
 * Material characteristic record naming its family and the level span it is used in. The JSON key
 * "LevelsMaterialIsUsed" fills LevelUsage. Every key is Required.Always.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;
using Newtonsoft.Json;

namespace PELSALIA.Millennium.Crafting.Metadata
{
    [Serializable]
    public sealed class CraftingMaterialCharacteristicWod : ItemWod
    {
        [JsonProperty("FamilyWodId", Required = Required.Always)]
        [SerializeField]
        public int FamilyWodId;

        [JsonProperty("LevelsMaterialIsUsed", Required = Required.Always)]
        [SerializeField]
        public CraftingMaterialUsegeWod LevelUsage;
    }

    /// <summary>
    /// MinLevel and MaxLevel are both required and hold the ends of the level span as given.
    /// </summary>
    [Serializable]
    public class CraftingMaterialUsegeWod
    {
        [JsonProperty("MinLevel", Required = Required.Always)]
        [SerializeField]
        public int MinLevel;

        [JsonProperty("MaxLevel", Required = Required.Always)]
        [SerializeField]
        public int MaxLevel;
    }
}
