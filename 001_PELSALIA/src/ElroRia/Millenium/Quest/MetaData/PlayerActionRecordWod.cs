/*
 * Data for a recorded player action: its trigger type, an optional record parameter and an
 * optional list of historical stat records, each skipped when null in JSON.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ElroRia.Millenium.Quest.MetaData
{
  [Serializable]
  public class PlayerActionRecordWod : ItemWod
  {
    public PlayerActionTriggerType TriggerType;
    [JsonProperty("RecordParameter", NullValueHandling = NullValueHandling.Ignore)]
    public RecordParameterWod RecordParameter;
    [JsonProperty("HistoricalStatRecords", NullValueHandling = NullValueHandling.Ignore)]
    public List<HistoricalStatRecordWod> HistoricalStatRecords;
  }
}
