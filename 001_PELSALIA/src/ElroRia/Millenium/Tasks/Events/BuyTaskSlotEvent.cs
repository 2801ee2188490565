/*
 * Game event carrying the task slot type to buy. Set stores it and returns the same instance for
 * chaining.
 */
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Tasks.Events
{
    public sealed class BuyTaskSlotEvent : GameEvent
    {
        public TaskSlotType TaskType { get; private set; }

        public BuyTaskSlotEvent Set(TaskSlotType taskType)
        {
            TaskType = taskType;
            return this;
        }
    }
}
