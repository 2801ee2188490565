/*
 * Configuration item that adds the requirement type string that GameConfig.GetRequirementTypeById
 * returns.
 */
using System;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Balancing.Metadata
{
    [Serializable]
    public sealed class RequirementWod : ItemWod
    {
        [JsonProperty(PropertyName = "Type")]
        public string RequirementType;
    }
}
