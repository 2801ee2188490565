/*
 * Result of comparing two stats; Equal is 0, the default.
 */
namespace ElroRia.Millennium.Stats
{
    public enum StatComparison
    {
        Equal = 0,
        Better = 1,
        Worse = 2
    }
}
