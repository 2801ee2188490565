/*
 * Reward lists shared by the milestone and ranking records. Neither key is required and the fields
 * have no initializer, so a missing list stays null rather than empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Millennium
{
[System.Serializable]
public class ScheduledEventRewardWod : ItemWod
{
    [JsonProperty(PropertyName = "RewardsConsumables")]
    public List<QuantityItemWod> RewardsConsumables;
    
    [JsonProperty(PropertyName = "RewardsStats")]
    public List<QuantityItemWod> RewardsStats;
}
}
