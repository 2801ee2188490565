/*
 * Stores a closed interval of IComparable values and tests whether a value lies within it.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// A closed interval from Min to Max.
    /// </summary>
    public struct Range<T> where T : IComparable<T>
    {
        public Range(T min, T max)
        {
            Min = min;
            Max = max;
        }

        public T Min { get; private set; }
        public T Max { get; private set; }

        public bool ContainsValue(T value)
        {
            // Both ends count: for Range(1, 5), 1 and 5 pass, while 0 and 6 fail.
            return Min.CompareTo(value) <= 0 && value.CompareTo(Max) <= 0;
        }
    }
}
