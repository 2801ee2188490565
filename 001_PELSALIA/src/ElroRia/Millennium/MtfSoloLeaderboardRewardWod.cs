/*
 * Newtonsoft.Json data for one solo leaderboard reward tier: its identifiers, its required rank
 * range and two optional reward lists. A missing Id, NameId, DebugName or Ranks makes
 * deserialization throw.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElroRia.Millennium
{
    [Serializable]
    public sealed class MtfSoloLeaderboardRewardWod
    {
        [JsonProperty(Required = Required.Always, PropertyName = "NameId")]
        public string Name;

        [JsonProperty(Required = Required.Always, PropertyName = "Id")]
        public long Id;

        [JsonProperty(Required = Required.Always, PropertyName = "DebugName")]
        public string DebugName;

        [JsonProperty(Required = Required.Always, PropertyName = "Ranks")]
        public MtfLeaderboardsRanksWod Ranks;

        [JsonProperty(PropertyName = "RewardsConsumables")]
        public List<MtfRewardWod> RewardsConsumables;

        /// <summary>
        /// Read from the JSON key RewardsStats. Both reward lists are optional and stay null when
        /// absent.
        /// </summary>
        [JsonProperty(PropertyName = "RewardsStats")]
        public List<MtfRewardWod> RewardsHardCurrency;
    }
}
