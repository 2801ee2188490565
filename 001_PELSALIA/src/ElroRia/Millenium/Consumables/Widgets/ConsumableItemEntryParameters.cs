/*
 * Parameters for one consumable item entry: the consumable id, the action type it starts with, and
 * a callback that takes an int.
 */
using ElroRia.Moonshots.Shared;
using System;

namespace ElroRia.Millenium.Consumables.Widgets {
    public class ConsumableItemEntryParameters : WidgetParameters {
        public int ConsumableId { get; private set; }
        public ConsumableEntry.ActionType InitialActionType { get; private set; }
        public Action<int> LastConsumableUsed { get; private set; }

        /// <summary>
        /// The properties have private setters, so this chained call is the only way to fill them.
        /// </summary>
        public ConsumableItemEntryParameters Set(int consumableId, ConsumableEntry.ActionType initialActionType, Action<int> lastConsumableUsed) {
            ConsumableId = consumableId;
            InitialActionType = initialActionType;
            LastConsumableUsed = lastConsumableUsed;
            return this;
        }
    }
}
