/*
 * Extension that walks any non-generic sequence and returns true at the first null element it
 * meets; an empty sequence gives false.
 */
using System.Collections;

namespace ElroRia.Millenium.Scripts.Utils {

    public static class CollectionUtils {

        public static bool HasAnyNullElement(this IEnumerable enumerable) {
            foreach (object element in enumerable) {
                if (element == null)
                    return true;
            }
            return false;

        }
    }
}
