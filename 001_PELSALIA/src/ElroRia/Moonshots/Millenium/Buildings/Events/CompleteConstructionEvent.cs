/*
 * Event naming the slot whose construction is to be completed; Set stores the slot id and returns
 * the instance.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.Events
{
    public sealed class CompleteConstructionEvent : GameEvent
    {
        public int SlotId { get; private set; }

        public CompleteConstructionEvent Set(int slotId)
        {
            SlotId = slotId;
            return this;
        }
    }
}
