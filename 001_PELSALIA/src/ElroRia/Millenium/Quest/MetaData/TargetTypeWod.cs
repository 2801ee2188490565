/*
 * Condition target for a quest: a required type id plus a target id that stays 0 when JSON gives
 * null.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using System;

namespace ElroRia.Millenium.Quest.MetaData
{
  [Serializable]
  public class TargetTypeWod
  {
    [JsonProperty("TypeWodId", Required = Required.Always)]
    public int TypeWodId;
    [JsonProperty("TargetWodId", NullValueHandling = NullValueHandling.Ignore)]
    public int TargetWodId;
  }
}
