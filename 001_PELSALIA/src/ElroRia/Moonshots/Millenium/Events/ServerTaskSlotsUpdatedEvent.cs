/*
 * Carries the list of task slots received from the server; Set stores the reference and returns
 * this.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Events
{
    public sealed class ServerTaskSlotsUpdatedEvent : GameEvent
    {
        public List<TaskSlot> TaskSlots { get; private set; }

        public ServerTaskSlotsUpdatedEvent Set(List<TaskSlot> taskSlots)
        {
            TaskSlots = taskSlots;

            return this;
        }
    }
}
