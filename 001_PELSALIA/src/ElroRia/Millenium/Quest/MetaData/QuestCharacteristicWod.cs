/*
 * Shared base for quest characteristic data. CompletingCondition names what the quest checks, and
 * the name and description keys come from Name through the shared affix formats. The localization
 * helpers call GetName and GetDescription to get the text key they fill in, and a non-empty
 * CustomLocalisationString takes Name's place there.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.MetaData
{
  [System.Serializable]
  public class QuestCharacteristicWod : ItemWod
  {
    [JsonProperty("CompletingCondition")]
    public TargetTypeWod CompletingCondition;
    [JsonProperty("CustomLocalisationString")]
    public string CustomLocalisationString;

    [JsonIgnore]
    public string Names => Systems.Get<IAffixesHolder>().Affixes.Name.Format(this.Name);

    [JsonIgnore]
    public string Description
    {
      get => Systems.Get<IAffixesHolder>().Affixes.Description.Format(this.Name);
    }

    /// <summary>
    /// A null or empty CustomLocalisationString falls back to the Name-based key; any other value replaces
    /// Name in the key.
    /// </summary>
    public string GetDescription()
    {
      return !string.IsNullOrEmpty(this.CustomLocalisationString) ? Systems.Get<IAffixesHolder>().Affixes.Description.Format(this.CustomLocalisationString) : this.Description;
    }

    /// <summary>
    /// Mirrors GetDescription with the name affix, falling back to Names.
    /// </summary>
    public string GetName()
    {
      return !string.IsNullOrEmpty(this.CustomLocalisationString) ? Systems.Get<IAffixesHolder>().Affixes.Name.Format(this.CustomLocalisationString) : this.Names;
    }
  }
}
