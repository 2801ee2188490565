/*
 * Handles time skip consumables: loads the TimeSkipWod table, reports skipped seconds and text for
 * display, lists the time skips usable on a task and sends the request that skips it. Which skip
 * types a task accepts comes from a serialized dictionary from task type to groups, read lazily
 * and cached per task type string. SetGameConfig also hands the general-type time skips to the
 * consumable suggester with the instant-buy mappings.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    /// <summary>
    /// Serialized list of time skip type ids that one task type accepts.
    /// </summary>
    [System.Serializable]
    public class AllowedTimeSkipsData
    {
        public List<WodIdAsset> Groups;
    }

    /// <summary>
    /// Concrete closed form of the generic pair, used as the entry type of
    /// TimeSkipTaskTypeParameters.
    /// </summary>
    [System.Serializable]
    public class TimeSkipTaskTypeKeyValuePair : SerializedKeyValuePair<TaskTypeEnum, AllowedTimeSkipsData>
    {

    }

    /// <summary>
    /// Asset holding the allowed time skip groups per task type, looked up by TaskTypeEnum.
    /// </summary>
    [System.Serializable]
    public class TimeSkipTaskTypeParameters : SerializedDictionaryScriptableObject<TimeSkipTaskTypeKeyValuePair, TaskTypeEnum, AllowedTimeSkipsData>
    {

    }

    public class ConsumableTimeSkipHandler : ConsumableHandler
    {
        #region Private members

        [SerializeField]
        private TimeSkipTaskTypeParameters _timeSkipParameters;

        [SerializeField]
        private WodIdAsset _generalTimeSkipType;

        private readonly Dictionary<int, TimeSkipWod> _timeSkips = new Dictionary<int, TimeSkipWod>();
        /// <summary>
        /// Cache from a task's Type string to its allowed type ids, filled by
        /// GetAllowedTypesForTask.
        /// </summary>
        private readonly Dictionary<string, List<int>> _allowedTimeSkipGroups  = new Dictionary<string, List<int>>();

        #endregion

        #region Public properties

        public override ConsumableType Type { get { return ConsumableType.TimeSkip; } }

        #endregion

        #region ConsumableHandler implementation

        public override void SetGameConfig(ConsumablesMetadata config)
        {
            var generalTimeSkips = new Dictionary<int, TimeSkipWod>(config.TimeSkips.Length);
            for (int i = 0; i < config.TimeSkips.Length; ++i)
            {
                var wod = config.TimeSkips[i];
                // Every time skip goes into _timeSkips, and those of the general type also into
                // the map for the suggester; _timeSkips is not cleared here, so a repeated id,
                // including one from a second call, makes Add throw.
                if(wod.TypeWodId == _generalTimeSkipType.Id) { generalTimeSkips.Add(wod.Id, wod); }
                _timeSkips.Add(wod.Id, wod);
            }

            ConsumablesSystem.ConsumableSuggester.ProcessMapping(config.TimeSkipInstantBuyMappings, generalTimeSkips);
        }

        protected override bool HasPrimaryEffectValue { get { return true; } }

        public override double GetPrimaryEffectValue(int consumableSpecificId)
        {
            TimeSkipWod timeSkipWod;
            // Known ids report the skipped seconds; others fall back to the base.
            return _timeSkips.TryGetValue(consumableSpecificId, out timeSkipWod) ? timeSkipWod.PrimaryEffect.TimeSkippedSeconds : base.GetPrimaryEffectValue(consumableSpecificId);
        }

        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId)
        {
            TimeSkipWod timeSkipWod;
            return _timeSkips.TryGetValue(consumableSpecificId, out timeSkipWod) ? timeSkipWod.PrimaryEffect.Format() : base.GetPrimaryEffectLocaKey(consumableSpecificId);
        }

        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId, string section)
        {
            TimeSkipWod timeSkipWod;
            return _timeSkips.TryGetValue(consumableSpecificId, out timeSkipWod) ? timeSkipWod.Format(section) : base.GetPrimaryEffectLocaKey(consumableSpecificId, section);
        }

        #endregion

        #region Public methods
        
        /// <summary>
        /// Wraps the single consumable and amount in a map for TimeSkipTaskEvent. Without buyAndUse
        /// the event is sent at once with its last flag false; otherwise it is sent with true from
        /// the callback of a hard-currency action for that amount, so only if that action invokes
        /// it.
        /// </summary>
        public void UseTimeSkipConsumable(int consumableId, int amount, bool buyAndUse, ITask taskToSkip)
        {
            var consumablesToUse = new Dictionary<int, int> { { consumableId, amount } };
            if (!buyAndUse)
            {
                EventsManager.SendEvent(new TimeSkipTaskEvent().Set(taskToSkip, consumablesToUse, false, false));
                return;
            }

            Systems.Get<CurrencySystem>().TryHardCurrencyAction(consumableId, amount,
                () => EventsManager.SendEvent(new TimeSkipTaskEvent().Set(taskToSkip, consumablesToUse, false, true)), HardCurrencyActionType.BuyAndUseConsumable);
        }

        /// <summary>
        /// Keeps the consumables of the given source whose time skip type is allowed for the task,
        /// ordered by the task's group order and by list order within a group. Example: allowed
        /// groups [7, 3] with consumables A (type 3), B (type 7), C (type 3) give [B, A, C].
        /// </summary>
        public List<int> GetConsumablesForTask(ITask activeTask, ConsumablesSystem.ConsumableSource canBeBought)
        {
            var consumablesForTask = new List<int>();
            var consumables = ConsumablesSystem.GetConsumablesByType(ConsumableType.TimeSkip, canBeBought);
            var allowedGroups = GetAllowedTypesForTask(activeTask);

            Dictionary<int, List<int>> timeSkipTypeDictionary = new Dictionary<int, List<int>>();
            for (int i = 0; i < consumables.Count; i++)
            {
                var consumableWod = ConsumablesSystem.GetConsumableByWod(consumables[i]);
                TimeSkipWod timeSkipWod;
                // A consumable whose target is not in the table leaves timeSkipWod null and is
                // skipped.
                _timeSkips.TryGetValue(consumableWod.TargetContentWodId, out timeSkipWod);

                if (timeSkipWod != null && allowedGroups.Contains(timeSkipWod.TypeWodId))
                {
                    if(!timeSkipTypeDictionary.ContainsKey(timeSkipWod.TypeWodId)) { timeSkipTypeDictionary.Add(timeSkipWod.TypeWodId, new List<int>()); }
                    timeSkipTypeDictionary[timeSkipWod.TypeWodId].Add(consumableWod.Id);
                }
            }

            for (int i = 0; i < allowedGroups.Count; i++)
            {
                if (timeSkipTypeDictionary.ContainsKey(allowedGroups[i]))
                {
                    consumablesForTask.AddRange(timeSkipTypeDictionary[allowedGroups[i]]);
                }
            }

            return consumablesForTask;
        }

        /// <summary>
        /// On a cache miss, converts the task's Type string to TaskTypeEnum, reads its groups from
        /// the serialized parameters and stores the ids, so later tasks of that type get the same
        /// list instance back.
        /// </summary>
        private List<int> GetAllowedTypesForTask(ITask task)
        {
            List<int> allowedGroupWodIds;
            _allowedTimeSkipGroups.TryGetValue(task.Type, out allowedGroupWodIds);

            if (allowedGroupWodIds == null)
            {
                var type = TaskType.StringTypeToEnum(task.Type);
                var timeSkipData = _timeSkipParameters[type];

                allowedGroupWodIds = new List<int>(timeSkipData.Groups.Count);
                for (int i = 0; i < timeSkipData.Groups.Count; i++)
                {
                    allowedGroupWodIds.Add(timeSkipData.Groups[i].Id);
                }

                _allowedTimeSkipGroups.Add(task.Type, allowedGroupWodIds);
            }

            return allowedGroupWodIds;
        }
#endregion
    }
}
