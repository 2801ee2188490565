/*
 * Newtonsoft.Json data for one alliance leaderboard reward tier: its identifiers, the rank range
 * it covers and two optional reward lists. If Id, NameId, DebugName or Ranks is missing,
 * deserialization throws.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElroRia.Millennium
{
    [Serializable]
    public sealed class MtfAllianceLeaderboardRewardWod
    {
        [JsonProperty(Required = Required.Always, PropertyName = "NameId")]
        public string Name;

        [JsonProperty(Required = Required.Always, PropertyName = "Id")]
        public long Id;

        [JsonProperty(Required = Required.Always, PropertyName = "DebugName")]
        public string DebugName;

        [JsonProperty(PropertyName = "RewardsConsumables")]
        public List<MtfRewardWod> RewardsConsumables;

        /// <summary>
        /// Read from the JSON key RewardsStats. Both reward lists are optional and stay null when
        /// absent.
        /// </summary>
        [JsonProperty(PropertyName = "RewardsStats")]
        public List<MtfRewardWod> RewardsHardCurrency;

        [JsonProperty(Required = Required.Always, PropertyName = "Ranks")]
        public MtfLeaderboardsRanksWod Ranks;
    }
}
