/*
 * Data classes read from JSON with Newtonsoft.Json that tie a resource or time-skip instant-buy
 * entry, by Id, to a list of consumable references. Each Required.Always field makes
 * deserialization throw when its property is missing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

[Serializable]
public class ConsumableReference
{
    /// <summary>
    /// The JSON key ConsumableWodId is read into the field Id.
    /// </summary>
    [JsonProperty(Required = Required.Always, PropertyName = "ConsumableWodId")]
    public int Id;
}

[Serializable]
public class ResourceInstantBuyMapping
{
    [JsonProperty(Required = Required.Always, PropertyName = "Id")]
    public int Id;
    
    [JsonProperty(Required = Required.Always, PropertyName = "ConsumableReferences")]
    public List<ConsumableReference> ConsumableReferences;
}

[Serializable]
public class TimeSkipInstantBuyMapping
{
    [JsonProperty(Required = Required.Always, PropertyName = "Id")]
    public int Id;
    
    [JsonProperty(Required = Required.Always, PropertyName = "ConsumableReferences")]
    public List<ConsumableReference> ConsumableReferences;
}
