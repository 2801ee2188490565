/*
 * Item WOD for a building characteristic. It has a slot type, a min and max quantity, text and two
 * icon IDs, and returns recommended slot IDs as an int array.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IBuildingCharacteristicWod : IItemWod
    {
        string SlotType { get; }
        int MaxQuantity { get; }
        int MinQuantity { get; }
        string Names { get; }
        string Description { get; }
        string IconId { get; }
        string IconSquaredId { get; }

        int[] GetRecommendedBuildingSlots();
    }
}
