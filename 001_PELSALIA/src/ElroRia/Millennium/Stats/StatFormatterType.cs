/*
 * Formatter kinds; Unknown comes first, so it is the default value.
 */
namespace ElroRia.Millennium.Stats
{
    public enum StatFormatterType
    {
        Unknown,
        Additive,
        Multiplicative,
        Plain,
        OnTop
    }
}
