/*
 * Behavior-tree action that picks one owned time-skip consumable against a threshold read from a
 * shared variable and writes its consumable id to OutputConsumableWodId. OnStart fetches the
 * consumables system, the inventory system and the time-skip handler, and passes the system and
 * handler to one comparer instance. OnUpdate gathers the owned consumables whose time-skip type is
 * allowed, sorts them with that comparer, and returns the first whose effect value is less than 60
 * above the threshold. The comparer reads its tie-break order from TimeSkipTypes on every update,
 * so OnStart must have run before OnUpdate.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using PELSALIA.Millennium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Consumables")]
    [TaskDescription("Returns the closest time skip below the given value. Fails when no consumable is below the given value.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Consumables.png")]
    public class FindClosestTimeSkipToValueTask : Action
    {
        private const ConsumableType TIME_SKIP_CONSUMABLE_TYPE = ConsumableType.TimeSkip;
        /// <summary>
        /// Margin above the threshold: a candidate is accepted while its effect value minus the
        /// threshold is below this, so a value up to 59 over the threshold still counts, and any
        /// value below the threshold also counts.
        /// </summary>
        private const long SECONDS_THRESHOLD = 60;

        /// <summary>
        /// Allowed time-skip types in preference order; they filter the owned consumables and break
        /// ties between equal effect values in the sort.
        /// </summary>
        public SharedTimeSkipType[] TimeSkipTypes;

        /// <summary>
        /// Target compared against each candidate's primary effect value in OnUpdate.
        /// </summary>
        public SharedLong InputConsumableValueThreshold;
        [SharedRequired]
        public SharedInt OutputConsumableWodId;

        /// <summary>
        /// Set in OnStart; OnUpdate and the comparer depend on these being assigned before the
        /// first update.
        /// </summary>
        private ConsumablesSystem _consumableSystem;
        private InventorySystem _inventorySystem;
        private ConsumableHandler _consumableHandler;

        /// <summary>
        /// One comparer reused across updates; its system and handler are set once in OnStart and
        /// its type order is rebuilt on every OnUpdate.
        /// </summary>
        private readonly TimeSkipComparer _timeSkipComparer = new TimeSkipComparer();

        public override void OnStart()
        {
            _consumableSystem = Systems.Get<ConsumablesSystem>();
            _inventorySystem = Systems.Get<InventorySystem>();
            _consumableHandler = _consumableSystem.GetHandler<ConsumableHandler>(ConsumableType.TimeSkip);

            _timeSkipComparer.SetConsumableSystem(_consumableSystem);
            _timeSkipComparer.SetConsumableHandler(_consumableHandler);
        }

        public override TaskStatus OnUpdate()
        {
            List<int> consumablesByType = _consumableSystem.GetConsumablesByType(ConsumableType.TimeSkip, ConsumablesSystem.ConsumableSource.AnySource);
            long threshold = InputConsumableValueThreshold.Value;

            List<KeyValuePair<ConsumableWod, TimeSkipWod>> playerOwnedConsumables = FindAllPlayerOwnedConsumables(consumablesByType);

            // Refreshing the tie-break order before sorting means changes to TimeSkipTypes since
            // the last update are honoured.
            _timeSkipComparer.SetTimeSkipOrder(TimeSkipTypes);
            playerOwnedConsumables.Sort(_timeSkipComparer);

            // The list runs from the largest to the smallest effect value, so the first accepted
            // entry is the largest value that is not 60 or more above the threshold. Example:
            // threshold 3600 with values 7200, 3630 and 1800: 7200 gives 3600, not below 60; 3630
            // gives 30, accepted, so its consumable is output and 1800 is never reached.
            for (int i = 0; i < playerOwnedConsumables.Count; i++)
            {
                KeyValuePair<ConsumableWod, TimeSkipWod> pair = playerOwnedConsumables[i];
                ConsumableWod consumableWod = pair.Key;

                long value = (long)_consumableHandler.GetPrimaryEffectValue(consumableWod.TargetContentWodId);

                if ((value - threshold) < SECONDS_THRESHOLD)
                {
                    OutputConsumableWodId.SetValue(consumableWod.Id);
                    return TaskStatus.Success;
                }
            }

            // Reached when nothing is owned, no allowed type matches, or every candidate is 60 or
            // more above the threshold; OutputConsumableWodId keeps its previous value.
            return TaskStatus.Failure;
        }


        /// <summary>
        /// Builds the candidate list by keeping an id only when its inventory count is positive,
        /// its target resolves to a time skip, and that time skip's type id is in the set derived
        /// from TimeSkipTypes. Each entry pairs the consumable with its time skip so the comparer
        /// can read both.
        /// </summary>
        private List<KeyValuePair<ConsumableWod, TimeSkipWod>> FindAllPlayerOwnedConsumables(List<int> consumablesByType)
        {
            HashSet<int> timeSkipTypeWodIds = HasTimeSkipOfType.GetTimeSkipTypeWodIds(_consumableSystem, TimeSkipTypes);
            List<KeyValuePair<ConsumableWod, TimeSkipWod>> consumablesToUse = new List<KeyValuePair<ConsumableWod, TimeSkipWod>>();

            for (int i = 0; i < consumablesByType.Count; i++)
            {
                int consumableId = consumablesByType[i];
                int consumableCount = _inventorySystem.GetConsumableCountById(consumableId, 0);

                // A count of zero or below means the item is not held.
                if (consumableCount <= 0)
                {
                    continue;
                }

                ConsumableWod consumableWod = _consumableSystem.GetConsumableByWod(consumableId);
                TimeSkipWod timeSkipWod = _consumableSystem.GetTimeSkipByWodId(consumableWod.TargetContentWodId);

                // A consumable whose target does not resolve to a time skip gives null and is
                // dropped here.
                if (timeSkipWod != null && timeSkipTypeWodIds.Contains(timeSkipWod.TypeWodId))
                {
                    consumablesToUse.Add(new KeyValuePair<ConsumableWod, TimeSkipWod>(consumableWod, timeSkipWod));
                }
            }

            return consumablesToUse;
        }


        /// <summary>
        /// Orders candidates by primary effect value, largest first; on equal values, the one whose
        /// time-skip type comes earlier in the configured order goes first.
        /// </summary>
        private class TimeSkipComparer : IComparer<KeyValuePair<ConsumableWod, TimeSkipWod>>
        {
            private ConsumableHandler _consumableHandler;
            private ConsumablesSystem _consumableSystem;

            private readonly List<TimeSkipTypeWod.TimeSkipTypeEnum> _timeSkipTypeOrder = new List<TimeSkipTypeWod.TimeSkipTypeEnum>();

            public int Compare(KeyValuePair<ConsumableWod, TimeSkipWod> first, KeyValuePair<ConsumableWod, TimeSkipWod> second)
            {
                ConsumableWod firstConsumable = first.Key;
                ConsumableWod secondConsumable = second.Key;

                long firstValue = (long)_consumableHandler.GetPrimaryEffectValue(firstConsumable.TargetContentWodId);
                long secondValue = (long)_consumableHandler.GetPrimaryEffectValue(secondConsumable.TargetContentWodId);

                int result = secondValue.CompareTo(firstValue); // We want to order them from greater to lesser in duration

                if (result == 0)
                {
                    TimeSkipWod firstTimeSkipWod = first.Value;
                    TimeSkipWod secondTimeSkipWod = second.Value;

                    TimeSkipTypeWod firstTimeSkipType = _consumableSystem.GetTimeSkipTypeByWodId(firstTimeSkipWod.TypeWodId);
                    TimeSkipTypeWod secondTimeSkipType = _consumableSystem.GetTimeSkipTypeByWodId(secondTimeSkipWod.TypeWodId);

                    // A type missing from the order list gets index -1 and so sorts before every
                    // listed type. Example: with the order [A, B], two equal values of types B and
                    // A get indices 1 and 0, so the A entry sorts first.
                    int firstIndex = _timeSkipTypeOrder.IndexOf(firstTimeSkipType.TypeOfTimeSkip);
                    int secondIndex = _timeSkipTypeOrder.IndexOf(secondTimeSkipType.TypeOfTimeSkip);

                    result = firstIndex.CompareTo(secondIndex);
                }

                return result;
            }

            public void SetConsumableHandler(ConsumableHandler consumableHandler)
            {
                _consumableHandler = consumableHandler;
            }

            public void SetTimeSkipOrder(SharedTimeSkipType[] timeSkipTypes)
            {
                // Cleared first so that each call replaces the order instead of appending to it.
                _timeSkipTypeOrder.Clear();

                for (int i = 0; i < timeSkipTypes.Length; i++)
                {
                    SharedTimeSkipType timeSkipType = timeSkipTypes[i];
                    _timeSkipTypeOrder.Add(timeSkipType.Value);
                }
            }

            public void SetConsumableSystem(ConsumablesSystem consumableSystem)
            {
                _consumableSystem = consumableSystem;
            }
        }
    }
}
