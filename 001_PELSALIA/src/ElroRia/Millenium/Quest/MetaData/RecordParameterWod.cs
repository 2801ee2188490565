/*
 * Record parameter read from JSON. StringEnumConverter reads Type from its enum name string, and
 * both Type and TargetWodId are required.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace ElroRia.Millenium.Quest.MetaData
{
  [Serializable]
  public class RecordParameterWod
  {
    [JsonConverter(typeof (StringEnumConverter))]
    [JsonProperty("Type", Required = Required.Always)]
    public RecordParameterType Type;
    [JsonProperty("TargetWodId", Required = Required.Always)]
    public int TargetWodId;
  }
}
