/*
 * Newtonsoft.Json data for one milestone: its identifiers, its milestone number, the cumulative
 * points required to reach it, and optional consumable and stat reward lists. Every field except
 * the two reward lists must be present or deserialization throws.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElroRia.Millennium
{
    [Serializable]
    public sealed class MtfMilestoneWod
    {
        [JsonProperty(Required = Required.Always, PropertyName = "NameId")]
        public string Name;

        [JsonProperty(Required = Required.Always, PropertyName = "Id")]
        public long Id;

        [JsonProperty(Required = Required.Always, PropertyName = "DebugName")]
        public string DebugName;

        [JsonProperty(Required = Required.Always, PropertyName = "Milestone")]
        public int Milestone;

        [JsonProperty(Required = Required.Always, PropertyName = "CumulativePointsRequired")]
        public long CumulativePointsRequired;

        [JsonProperty(PropertyName = "RewardsConsumables")]
        public List<MtfRewardWod> RewardsConsumables;

        /// <summary>
        /// Read from the JSON key RewardsStats. Both reward lists are optional and stay null when
        /// missing.
        /// </summary>
        [JsonProperty(PropertyName = "RewardsStats")]
        public List<MtfRewardWod> RewardsHardCurrency;
    }
}
