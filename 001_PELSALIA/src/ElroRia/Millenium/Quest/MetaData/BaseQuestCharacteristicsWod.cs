/*
 * Quest characteristic data for base quests, read from JSON. Json.NET rejects input that lacks
 * RecommendedOrder or CategoryWodId, while the other fields are optional. IconId builds an icon
 * key by passing CustomIcon through the shared icon affix format.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.UI.Metadata;
using Newtonsoft.Json;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.MetaData
{
  [System.Serializable]
  public sealed class BaseQuestCharacteristicsWod : QuestCharacteristicWod
  {
    [JsonProperty("RecommendedOrder", Required = Required.Always)]
    public int RecommendedOrder;
    [JsonProperty("CategoryWodId", Required = Required.Always)]
    public int CategoryWodId;
    [JsonProperty("GoTo")]
    public GoToWod GoTo;
    [JsonProperty("CustomIcon")]
    public string CustomIcon;
    [JsonProperty("GuidanceWodId")]
    public int GuidanceWodId;

    [JsonIgnore]
    public string IconId => Systems.Get<IAffixesHolder>().Affixes.Icon.Format(this.CustomIcon);
  }
}
