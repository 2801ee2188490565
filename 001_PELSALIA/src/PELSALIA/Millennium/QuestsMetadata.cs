/*
 * Holds quest balancing tables (daily and base quest characteristics and levels, categories and
 * historical stats), all read from JSON by Newtonsoft under required keys. Player action records
 * are optional: they have no Required setting, and NullValueHandling.Ignore leaves the field
 * untouched when the JSON value is null. Base quest levels live in a private field exposed through
 * a read-only property, and IsAssetValid always returns true.
 */
using ElroRia.Millenium;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Quest.MetaData;
using Newtonsoft.Json;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Balancing/QuestsMetadata")]
    public class QuestsMetadata : JsonDataScriptable, IBalancingDataContainer
    {
        // QUESTS
        [SerializeField] private GameConfigScriptable _resourcesHolder;

        // daily quests
        [JsonProperty(PropertyName = "DailyQuestCharacteristics", Required = Required.Always)]
        public DailyQuestCharacteristicWod[] DailyQuests;

        [JsonProperty(PropertyName = "DailyQuestLevels", Required = Required.Always)]
        public DailyQuestLevelWod[] DailyQuestLevels;

        // base quests
        [JsonProperty(PropertyName = "BaseQuestCharacteristics", Required = Required.Always)]
        public BaseQuestCharacteristicsWod[] BaseQuestCharacteristics;

        /// <summary>
        /// Newtonsoft populates private fields that carry JsonProperty, so this field is filled
        /// from BaseQuestLevels even though it is private; SerializeField also keeps it in Unity's
        /// asset data.
        /// </summary>
        [SerializeField]
        [JsonProperty(PropertyName = "BaseQuestLevels", Required = Required.Always)]
        private BaseQuestLevelWod[] _baseQuestLevels;
        
        [JsonProperty(PropertyName = "QuestCategories", Required = Required.Always)]
        public QuestCategoryWod[] QuestCategories;
        
        [JsonProperty(PropertyName = "HistoricalStats", Required = Required.Always)]
        public StatWod[] HistoricalStats;

        // PlayerActions
        [Header("PlayerActions"), JsonProperty(PropertyName = "PlayerActionRecords", NullValueHandling = NullValueHandling.Ignore)]
        public PlayerActionRecordWod[] PlayerActionRecords;

        /// <summary>
        /// JsonIgnore keeps this getter-only view out of JSON, so the BaseQuestLevels key is
        /// handled once, through _baseQuestLevels.
        /// </summary>
        [JsonIgnore]
        public BaseQuestLevelWod[] BaseQuestLevels => _baseQuestLevels;

        public override bool IsAssetValid() => true;
    }
}
