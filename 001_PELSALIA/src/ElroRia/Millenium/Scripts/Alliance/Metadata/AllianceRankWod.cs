/*
 * Alliance rank item with a numeric rank value from JSON. It also has two computed strings derived
 * from the item name: an icon id built with the shared icon affix format, and a key string.
 */
using PELSALIA.Millennium;

using ElroRia.Millenium.Balancing.Metadata;

using ElroRia.Moonshots.Shared;

using Newtonsoft.Json;

using UnityEngine;



namespace ElroRia.Millenium.Scripts.Alliance.Metadata
{
    [System.Serializable]
    public class AllianceRankWod : ItemWod
    {
        [JsonProperty(PropertyName = "rankValue")]
        [SerializeField]
        public int RankValue;

        [JsonIgnore]
        public string IconId
        {
            get
            {
                // Looks up the affix holder each time it is read, so the result follows the
                // current affixes.
                return Systems.Get<IAffixesHolder>().Affixes.Icon.Format(Name);
            }
        }
        [JsonIgnore]
        public string Names
        {
            get
            {
                return string.Format("basicalliance_{0}_name", Name);
            }
        }
        public AllianceRankWod()
        {}
    }

}
