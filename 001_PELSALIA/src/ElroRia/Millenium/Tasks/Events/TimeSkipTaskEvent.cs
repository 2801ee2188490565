/*
 * Game event asking to skip time on one task. It holds the task's type and unique id, the
 * consumables to spend, and flags for hard currency and buy-and-use.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Tasks.Events
{
    public class TimeSkipTaskEvent : GameEvent
    {
        public string UniqueTaskId { get; private set; }

        public string TaskType { get; private set; }

        public Dictionary<int, int> NeededConsumables { get; private set; }

        public bool SkipWithHardCurrency { get; private set; }

        public bool BuyAndUse { get; private set; }

        /// <summary>
        /// Only Type and UniqueId are read from the task, at call time; the task object itself is
        /// not kept. The consumables dictionary defaults to null and is stored by reference.
        /// </summary>
        public TimeSkipTaskEvent Set(ITask task, Dictionary<int, int> neededConsumables = null, bool skipWithHardCurrency = false, bool buyAndUse = false)
        {
            TaskType = task.Type;
            UniqueTaskId = task.UniqueId;
            NeededConsumables = neededConsumables;
            SkipWithHardCurrency = skipWithHardCurrency;
            BuyAndUse = buyAndUse;

            return this;
        }
    }
}
