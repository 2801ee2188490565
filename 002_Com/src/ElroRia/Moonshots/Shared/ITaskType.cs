/*
 * Task type with a per-type cap and ID, mapping a long per-type ID to a unique string ID.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface ITaskType
    {
        int MaxTasksOfType { get; }

        string TypeIdentifier { get; }

        string GetUniqueIdentifierFromUniqueTypeIdentifier(long uniqueTypeTaskIdentifier);
    }
}
