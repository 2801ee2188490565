/*
 * Carries the changed task as an ITask; ArmoryBuildingHeader refreshes its task list when it
 * arrives.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Events
{
    public class CraftingTaskUpdatedEvent : GameEvent
    {
        public ITask CraftingTask { get; private set; }

        public CraftingTaskUpdatedEvent Set(ITask task)
        {
            CraftingTask = task;
            return this;
        }
    }
}
