/*
 * Purchase WOD entry extended with the task slot type it applies to.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Tasks.Data;
using System;

namespace ElroRia.Millenium.Tasks.Metadata
{
    [Serializable]
    public sealed class TaskSlotWod : PurchaseWod
    {
        public TaskSlotType TaskType;
    }
}
