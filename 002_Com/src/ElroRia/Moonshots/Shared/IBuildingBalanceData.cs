/*
 * Read-only access to building balance tables as arrays of characteristics, levels, slots and slot
 * data.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IBuildingBalanceData
    {
        IBuildingCharacteristicWod[] BuildingCharacteristics { get; }

        IBuildingWod[] BuildingLevels { get; }

        IBuildingSlotWod[] BuildingSlots { get; }

        IBuildingSlotDataWod[] BuildingSlotsData { get; }
    }
}
