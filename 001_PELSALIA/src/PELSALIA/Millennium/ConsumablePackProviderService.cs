/*
 * JSON data classes that map resource and time-skip instant-buy entries to lists of consumable
 * references.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{

    [Serializable]
    public class ConsumableReference
    {
        /// <summary>
        /// The JSON field "ConsumableWodId" is read into Id; with Required.Always, Json.NET throws
        /// if the field is missing.
        /// </summary>
        [JsonProperty(PropertyName = "ConsumableWodId", Required = Required.Always)]
        public int Id;
    }

    /// <summary>
    /// Links an Id to its consumables; both fields are required when deserializing.
    /// </summary>
    [Serializable]
    public class ResourceInstantBuyMapping
    {
        [JsonProperty(PropertyName = "Id", Required = Required.Always)]
        public int Id;

        [JsonProperty(PropertyName = "ConsumableReferences", Required = Required.Always)]
        public List<ConsumableReference> ConsumableReferences;
    }

    /// <summary>
    /// Same layout as ResourceInstantBuyMapping, used for time-skip entries.
    /// </summary>
    [Serializable]
    public class TimeSkipInstantBuyMapping
    {
        [JsonProperty(PropertyName = "Id", Required = Required.Always)]
        public int Id;

        [JsonProperty(PropertyName = "ConsumableReferences", Required = Required.Always)]
        public List<ConsumableReference> ConsumableReferences;
    }

}
