using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Slot that accepts the given type.
    /// </summary>
    public interface IBuildingSlotWod : IItemWod
    {
        // Type of characteristics of the building that can be built in this slot
        string SlotType { get; }
    }
}
