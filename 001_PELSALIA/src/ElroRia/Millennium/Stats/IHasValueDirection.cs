/*
 * Exposes whether a value's direction is positive or negative.
 */
namespace ElroRia.Millennium.Stats
{
    public interface IHasValueDirection
    {
        ValueDirection ValueDirection { get; }
    }
}
