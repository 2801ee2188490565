/*
 * Orders prospecting entries by DistanceToBase, nearest first. Null entries are placed after all
 * non-null ones.
 */
namespace PELSALIA.Millennium.WorldMap.Prospecting
{
    using System.Collections.Generic;
    using ElroRia.Millenium.Prospecting.RevealedItemList;

    public class ProspectingModelDistanceComparer : IComparer<ProspectingItemEntryModel>
    {
        private const int ARE_EQUAL = 0;
        private const int FIRST_GOES_BEFORE = -1;
        private const int FIRST_GOES_AFTER = 1;

        public int Compare(ProspectingItemEntryModel first, ProspectingItemEntryModel second)
        {
            // Returns equal when both arguments are the same reference, or both are null, before
            // the null checks below run.
            if (first == second)
            {
                return ARE_EQUAL;
            }

            if (first == null)
            {
                // Returning "after" for null here, and "before" for a null second argument below,
                // keeps nulls at the end of a sorted list.
                return FIRST_GOES_AFTER;
            }

            if (second == null)
            {
                return FIRST_GOES_BEFORE;
            }

            return first.DistanceToBase.CompareTo(second.DistanceToBase);
        }
    }
}
