/*
 * Level entry for a daily quest that names its characteristic by id; Json.NET rejects input
 * without that id.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millenium.Quest.MetaData
{
  [System.Serializable]
  public class DailyQuestLevelWod : ItemWod
  {
    [JsonProperty("TargetCharacteristicWodId", Required = Required.Always)]
    [SerializeField]
    public int TargetCharacteristicWodId;
  }
}
