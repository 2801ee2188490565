/*
 * Value-type debug record pairing elapsed and timestamp milliseconds with an untyped context.
 */
namespace ElroRia.Moonshots.Shared
{
    public struct DebugDataEntry
    {
        public long ElapsedMilliseconds;
        public long TimeStampMilliseconds;

        public object Context;
    }
}
