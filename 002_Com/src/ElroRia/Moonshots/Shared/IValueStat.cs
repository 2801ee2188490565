/*
 * Stat entry pairing an integer ID with a settable double value.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IValueStat
    {
        int Id { get; }
        double Value { get; set; }
    }
}
