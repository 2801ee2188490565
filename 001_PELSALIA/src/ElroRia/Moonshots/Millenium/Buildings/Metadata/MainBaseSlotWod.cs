/*
 * Metadata linking a main-base slot id to the id of the building that occupies it, loaded from
 * JSON or Unity serialization.
 */
using System;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Moonshots.Millenium.Buildings.Metadata
{
    [Serializable]
    public sealed class MainBaseSlotWod : IBuildingSlotDataWod
    {
        [JsonIgnore]
        public int Id => _id;

        [JsonIgnore]
        public int BuildingId => _buildingId;

        [JsonProperty(PropertyName = "Id", Required = Required.Always)]
        [FormerlySerializedAs("Id")]
        [SerializeField]
        private int _id;

        /// <summary>
        /// Required.Always makes JSON loading fail if BuildingWodId is missing, and
        /// FormerlySerializedAs still reads Unity data saved under BuildingId.
        /// </summary>
        [JsonProperty(PropertyName = "BuildingWodId", Required = Required.Always)]
        [FormerlySerializedAs("BuildingId")]
        [SerializeField]
        private int _buildingId;
    }
}
