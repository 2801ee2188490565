/*
 * Serializable pairing of a task slot type with a count.
 */
using System;

namespace ElroRia.Millenium.Tasks.Data
{
    [Serializable]
    public sealed class TaskSlot
    {
        public TaskSlotType SlotType;

        public int Count;
    }
}
