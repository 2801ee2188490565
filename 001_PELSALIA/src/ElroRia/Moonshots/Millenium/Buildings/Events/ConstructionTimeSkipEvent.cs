/*
 * Event describing a request to skip construction time for a task in a slot.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.Events
{
    public sealed class ConstructionTimeSkipEvent : GameEvent
    {
        public long TaskId { get; private set; }
        public int SlotId { get; private set; }
        public Dictionary<int, int> Consumables { get; private set; }
        public bool SkipWithHardCurrency { get; private set; }
        public bool BuyAndUse { get; private set; }

        /// <summary>
        /// BuildingTask sends consumables with the hard-currency flag false when items are used,
        /// and null consumables with the flag true for a paid skip. buyAndUse is passed through as
        /// given.
        /// </summary>
        public ConstructionTimeSkipEvent Set(long taskId, int slotId, Dictionary<int, int> consumables, bool skipWithHardCurrency, bool buyAndUse)
        {
            TaskId = taskId;
            SlotId = slotId;
            Consumables = consumables;
            SkipWithHardCurrency = skipWithHardCurrency;
            BuyAndUse = buyAndUse;
            return this;
        }
    }
}
