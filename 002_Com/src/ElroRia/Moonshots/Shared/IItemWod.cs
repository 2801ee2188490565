/*
 * Base item WOD: name, integer ID, debug name and type string.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IItemWod
    {
        string Name { get; }
        int Id { get; }
        string DebugName { get; }
        string ItemType { get; }
    }
}
