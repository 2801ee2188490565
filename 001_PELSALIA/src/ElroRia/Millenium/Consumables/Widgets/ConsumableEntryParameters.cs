/*
 * Holds the data for one consumable row: which consumable and store it shows, the action it starts
 * with, whether it can be selected and an optional click callback. Set and SetAction return the
 * same instance, so the two calls can be chained.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets
{
    public class ConsumableEntryParameters : WidgetParameters
    {
        public int ConsumableId { get; private set; }
        public ConsumableEntry.ActionType InitialActionType { get; private set; }
        public Action<ConsumableEntry> OnClick { get; private set; }
        public int ConsumableStoreId { get; private set; }
        public bool IsSelectable { get; private set; }
        public double CompareEffectValue { get; private set; }
        public int CompareTargetId { get; private set; }

        /// <summary>
        /// The optional arguments default to not selectable, a compare effect value of 0 and a
        /// compare target id of -1.
        /// </summary>
        public ConsumableEntryParameters Set(int consumableId, ConsumableEntry.ActionType initialActionType, int consumableStoreId, 
            bool isSelectable = false, double effectValue = 0, int targetContentId = -1)
        {
            ConsumableId = consumableId;
            InitialActionType = initialActionType;
            ConsumableStoreId = consumableStoreId;
            IsSelectable = isSelectable;
            CompareEffectValue = effectValue;
            CompareTargetId = targetContentId;

            return this;
        }

        /// <summary>
        /// Stores the callback that ConsumableEntry invokes on click. Leaving it null means a click
        /// only selects the row (when selectable) and plays the sound.
        /// </summary>
        public ConsumableEntryParameters SetAction(Action<ConsumableEntry> useActionOverride)
        {
            OnClick = useActionOverride;
            return this;
        }
    }
}
