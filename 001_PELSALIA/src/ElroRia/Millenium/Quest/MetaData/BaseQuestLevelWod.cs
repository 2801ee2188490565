/*
 * Balancing data for one level of a base quest. It points to its characteristic by id and carries
 * the target value, the rewards and optional requirements.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ElroRia.Millenium.Quest.MetaData
{
  [System.Serializable]
  public class BaseQuestLevelWod : ItemWod
  {
    [JsonProperty("TargetCharacteristicWodId", Required = Required.Always)]
    public int TargetCharacteristicWodId;
    /// <summary>
    /// A JSON null leaves this at 0, because Json.NET skips null values for this field.
    /// </summary>
    [JsonProperty("NextLevelWodId", NullValueHandling = NullValueHandling.Ignore)]
    public int NextLevelWodId;
    [JsonProperty("CompletingConditionValue", Required = Required.Always)]
    public int CompletingConditionValue;
    [JsonProperty("Rewards", Required = Required.Always)]
    public List<QuantityItemWod> Rewards;
    [JsonProperty("Requirements", NullValueHandling = NullValueHandling.Ignore)]
    public List<ActualRequirementWod> Requirements;
  }
}
