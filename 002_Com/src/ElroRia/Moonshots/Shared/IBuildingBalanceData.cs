using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Building balance tables.
    /// </summary>
    public interface IBuildingBalanceData
    {
        List<IBuildingCharacteristicWod> BuildingCharacteristics { get; }

        List<IBuildingWod> BuildingLevels { get; }

        List<IBuildingSlotWod> BuildingSlots { get; }

        List<IBuildingSlotDataWod> BuildingSlotsData { get; }
    }
}
