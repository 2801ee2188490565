/*
 * How a stat modifier applies; Unknown is 0, the default of unset values.
 */
namespace ElroRia.Millennium.Stats
{
    public enum StatModifierType
    {
        Unknown = 0,
        Additive = 1,
        Multiplicative = 2,
        Plain = 3,
        OnTop = 4
    }

}
