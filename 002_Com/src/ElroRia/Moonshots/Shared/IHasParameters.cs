/*
 * Exposes an untyped Parameters object that callers cast to a concrete type.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IHasParameters
    {
        object Parameters { get; }
    }
}
