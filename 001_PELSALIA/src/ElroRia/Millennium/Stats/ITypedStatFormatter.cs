namespace ElroRia.Millennium.Stats
{
    // Stat formatter with added type property
    public interface ITypedStatFormatter : IStatFormatter
    {
        // Indicates the formatter type
        StatFormatterType Type { get; }
    }
}
