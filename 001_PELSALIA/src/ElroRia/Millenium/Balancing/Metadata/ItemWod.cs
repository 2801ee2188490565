/*
 * Base record for configuration items: a required numeric Id, a name key and a debug name, read
 * from JSON and stored by Unity. GameConfig.GetItem finds items by this Id.
 */
using System;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Balancing.Metadata
{
    [Serializable]
    public class ItemWod : IItemWod
    {
        [JsonProperty(PropertyName = "NameId")]
        [SerializeField]
        [FormerlySerializedAs("Name")]
        protected string _name;

        [JsonProperty(PropertyName = "Id", Required = Required.Always)]
        [SerializeField]
        [FormerlySerializedAs("Id")]
        private int _id;

        [JsonProperty(PropertyName = "DebugName")]
        [SerializeField]
        [FormerlySerializedAs("DebugName")]
        private string _debugName;

        /// <summary>
        /// Excluded from JSON, so its value can only come from Unity's serialized data.
        /// </summary>
        [JsonIgnore]
        [ReadOnly]
        [SerializeField]
        private string _itemType;

        [JsonIgnore]
        public string DebugName { get { return _debugName; } }
        [JsonIgnore]
        public string Name { get { return _name; } }
        [JsonIgnore]
        public int Id { get { return _id; } }
        [JsonIgnore]
        public string ItemType { get { return _itemType; } }
    }
}
