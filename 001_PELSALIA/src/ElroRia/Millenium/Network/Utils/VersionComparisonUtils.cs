/*
 * Maps comparisons between version parts onto the VersionComparison result used by the version
 * classes.
 */
using System;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Logger = ElroRia.Moonshots.Shared.Logger;

namespace ElroRia.Millenium.Network.Utils
{
    public static class VersionComparisonUtils
    {
        /// <summary>
        /// The result reads from the reference's side: 3 against 5 gives MatchButOlder, 7 against 5
        /// gives MatchButNewer, equal numbers give Match. The version classes pass their own value
        /// first.
        /// </summary>
        public static VersionComparison FromIntComparison(int referenceNumber, int comparedAgainst)
        {
            int result = referenceNumber.CompareTo( comparedAgainst );
            if (result < 0)
            {
                return VersionComparison.MatchButOlder;
            }
            else if (result > 0)
            {
                return VersionComparison.MatchButNewer;
            }

            return VersionComparison.Match;
        }

        /// <summary>
        /// Exact ordinal equality gives Match; any difference gives DoesNotMatch, with no older
        /// or newer ordering.
        /// </summary>
        public static VersionComparison FromStringComparison(string referenceVersion, string comparedAgainst)
        {
            // Both callers lowercase the names beforehand, so case differences do not count.
            return string.Compare(referenceVersion, comparedAgainst, StringComparison.Ordinal) == 0 ? VersionComparison.Match : VersionComparison.DoesNotMatch;
        }
    }
}
