/*
 * Requirement entry given by type ID, target ID and integer quantity.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IActualRequirementWod
    {
        int TypeId { get; }

        int TargetId { get; }

        int Quantity { get; }
    }
}
