/*
 * Single JSON record that points at one target by id, and the id must be present.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using System;

namespace ElroRia.Millenium.Quest.MetaData
{
  [Serializable]
  public class HistoricalStatRecordWod
  {
    [JsonProperty("TargetWodId", Required = Required.Always)]
    public int TargetWodId;
  }
}
