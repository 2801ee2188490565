/*
 * Language item read from JSON, holding a language code and a country code.
 */
using Newtonsoft.Json;

using UnityEngine;



namespace ElroRia.Millenium.Scripts.Alliance.Metadata
{
    [System.Serializable]
    public class LanguageWod : ElroRia.Millenium.Balancing.Metadata.ItemWod
    {
        [JsonProperty(PropertyName = "LanguageCode")]
        [SerializeField]
        public string LanguageCode;

        [JsonProperty(PropertyName = "CountryCode")]
        [SerializeField]
        public string CountryCode;
        public LanguageWod()
        {}
    }

}
