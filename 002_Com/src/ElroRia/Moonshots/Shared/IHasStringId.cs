/*
 * Exposes a read-only string identifier for lookup by callers.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IHasStringId
    {
        string Id { get; }
    }
}
