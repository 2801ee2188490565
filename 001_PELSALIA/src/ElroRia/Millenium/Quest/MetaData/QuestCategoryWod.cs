/*
 * Quest category data with a required ordering value, whose display keys are all derived from
 * Name.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.MetaData
{
  [System.Serializable]
  public class QuestCategoryWod : ItemWod
  {
    [JsonProperty("CategoryOrder", Required = Required.Always)]
    public int CategoryOrder;

    [JsonIgnore]
    public string Names => Systems.Get<IAffixesHolder>().Affixes.Name.Format(this.Name);

    [JsonIgnore]
    public string Description
    {
      get => Systems.Get<IAffixesHolder>().Affixes.Description.Format(this.Name);
    }

    /// <summary>
    /// Appends a fixed suffix to Name, so a Name of "combat" gives "combat_visual01_icon". No affix
    /// format is applied here, unlike Names and Description.
    /// </summary>
    [JsonIgnore]
    public string IconId => string.Format("{0}_visual01_icon", this.Name);
  }
}
