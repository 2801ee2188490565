/*
 * Carries the id of a crafting task to cancel; Set fills it and returns the instance so it can be
 * built inline.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Events
{
    public class CraftingCancelTaskRequestEvent: GameEvent
    {
        public long TaskId { get; private set; }
        
        public CraftingCancelTaskRequestEvent Set(long taskId) 
        {
            TaskId = taskId;
            return this;
        }
    }
}
