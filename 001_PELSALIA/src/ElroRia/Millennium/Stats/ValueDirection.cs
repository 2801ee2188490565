/*
 * Sign of a value; Positive is 0, so unset values read as positive.
 */
namespace ElroRia.Millennium.Stats
{
    public enum ValueDirection
    {
        Positive = 0,
        Negative = 1
    }
}
