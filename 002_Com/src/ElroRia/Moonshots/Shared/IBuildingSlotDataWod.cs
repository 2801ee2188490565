/*
 * Pairs a slot data ID with the building ID assigned to it.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IBuildingSlotDataWod
    {
        int Id { get; }

        int BuildingId { get; }
    }
}
