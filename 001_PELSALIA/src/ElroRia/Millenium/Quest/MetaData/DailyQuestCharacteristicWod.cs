/*
 * Daily quest characteristic data that adds a required cooldown in days and a required reward list
 * to the shared quest characteristic fields.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ElroRia.Millenium.Quest.MetaData
{
  [System.Serializable]
  public class DailyQuestCharacteristicWod : QuestCharacteristicWod
  {
    [JsonProperty("CooldownDays", Required = Required.Always)]
    public int CooldownDays;
    [JsonProperty("Rewards", Required = Required.Always)]
    public List<QuantityItemWod> Rewards;
  }
}
