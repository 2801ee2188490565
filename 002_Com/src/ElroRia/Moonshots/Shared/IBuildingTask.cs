/*
 * Task variant carrying the target WOD slot ID and the building WOD.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IBuildingTask : ITask
    {
        int WodSlotId { get; }
        IBuildingWod Building { get; }
    }
}
