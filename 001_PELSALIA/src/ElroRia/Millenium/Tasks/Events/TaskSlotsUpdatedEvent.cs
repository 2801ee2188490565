/*
 * Game event carrying a list of task slots. Set stores the caller's list reference rather than a
 * copy, so later changes to that list are visible to handlers.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Tasks.Events
{
    public sealed class TaskSlotsUpdatedEvent : GameEvent
    {
        public List<TaskSlot> TaskSlots { get; private set; }

        public TaskSlotsUpdatedEvent Set(List<TaskSlot> slots)
        {
            TaskSlots = slots;
            return this;
        }
    }
}
