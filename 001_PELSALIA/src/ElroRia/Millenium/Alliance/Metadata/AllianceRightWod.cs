/*
 * Alliance right item with the list of rank targets from JSON, plus a computed key string built
 * from the item name.
 */
using System.Collections.Generic;

using ElroRia.Millenium.Balancing.Metadata;

using ElroRia.Moonshots.Shared;

using Newtonsoft.Json;

using UnityEngine;



namespace ElroRia.Millenium.Alliance.Metadata
{
    [System.Serializable]
    public class AllianceRightWod : ItemWod
    {
        [JsonProperty(PropertyName = "Ranks")]
        [SerializeField]
        public List<TargetWod> Ranks = new List<TargetWod>();

        [JsonIgnore]
        public string Names
        {
            get
            {
                // Name "kick" yields "basicalliance_kick_name"; being JsonIgnore, it is never
                // written back to JSON.
                return string.Format("basicalliance_{0}_name", Name);
            }
        }
        public AllianceRightWod()
        {}
    }

}
