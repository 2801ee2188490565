/*
 * Holds the loot box content table from the required LootBoxContents key; IsAssetValid rejects a
 * null or zero-length array but does not inspect individual entries.
 */
using ElroRia.Millenium.WorldMap.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Balancing/LootboxMetadata")]
    public class LootboxMetadata : JsonDataScriptable, IBalancingDataContainer
    {
        [JsonProperty(PropertyName = "LootBoxContents", Required = Required.Always)]
        public LootBoxContents[] LootBoxContents;

        public override bool IsAssetValid()
        {
            return LootBoxContents != null && LootBoxContents.Length > 0;
        }
    }
}
