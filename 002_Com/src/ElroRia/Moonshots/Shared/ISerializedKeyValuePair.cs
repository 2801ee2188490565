/*
 * Read-only key-value pair, covariant in both key and value types.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface ISerializedKeyValuePair<out TKey, out TValue>
    {
        TKey Key { get; }
        TValue Value { get; }
    }
}
