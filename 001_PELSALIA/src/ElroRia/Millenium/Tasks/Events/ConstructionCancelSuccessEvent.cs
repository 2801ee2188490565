/*
 * Game event carrying the slot id and WOD id of a cancelled construction. Set stores both and
 * returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Tasks.Events
{
    public class ConstructionCancelSuccessEvent : GameEvent
    {
        public int SlotId { get; protected set; }
        public int WodId { get; protected set; }

        public ConstructionCancelSuccessEvent Set(int slotId, int wodId)
        {
            SlotId = slotId;
            WodId = wodId;
            return this;
        }
    }
}
