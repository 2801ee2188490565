/*
 * Helpers for tweening where NaN means "no value": NaN markers for Vector2 and Color, NaN checks,
 * and per-channel lerps. The lerps skip channels that have no value at either end and use a
 * supplied initial value for a missing end. The tweeners call LerpIfNotNaN each frame and write
 * the result back only when it returns true.
 */
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    public static class TweenUtility
    {
        public static Vector2 VECTOR2_NAN = new Vector2(float.NaN, float.NaN);
        public static Color COLOR_NAN = new Color(float.NaN, float.NaN, float.NaN, float.NaN);

        public static bool IsNaN(this Vector2 vector2)
        {
            // True only when both components are NaN; a vector with a single NaN component still
            // counts as a value.
            return IsNaN(vector2.x) && IsNaN(vector2.y);
        }

        public static bool IsNaN(this Color color)
        {
            // Likewise, all four channels must be NaN.
            return IsNaN(color.r) && IsNaN(color.g) && IsNaN(color.b) && IsNaN(color.a);
        }

        public static bool LerpIfNotNaN(ref Color lerpedValue, Color initial, Color from, Color to, float t)
        {
            var result = false;
            var hasFromRValue = !from.r.IsNaN();
            var hasFromGValue = !from.g.IsNaN();
            var hasFromBValue = !from.b.IsNaN();
            var hasFromAValue = !from.a.IsNaN();
            var hasToRValue = !to.r.IsNaN();
            var hasToGValue = !to.g.IsNaN();
            var hasToBValue = !to.b.IsNaN();
            var hasToAValue = !to.a.IsNaN();

            // From and to are copies of the caller's colors, so these substitutions stay local. A
            // channel set at only one end tweens from or to the initial value.
            if (!hasFromRValue && hasToRValue) from.r = initial.r;
            if (hasFromRValue && !hasToRValue) to.r = initial.r;
            if (!hasFromGValue && hasToGValue) from.g = initial.g;
            if (hasFromGValue && !hasToGValue) to.g = initial.g;
            if (!hasFromBValue && hasToBValue) from.b = initial.b;
            if (hasFromBValue && !hasToBValue) to.b = initial.b;
            if (!hasFromAValue && hasToAValue) from.a = initial.a;
            if (hasFromAValue && !hasToAValue) to.a = initial.a;

            // Example for alpha: from.a NaN, to.a 0, initial.a 1 and t 0.25 give Lerp(1, 0, 0.25)
            // = 0.75. A channel that is NaN at both ends keeps its incoming value in lerpedValue.
            if (hasFromRValue || hasToRValue)
            {
                lerpedValue.r = Mathf.Lerp(from.r, to.r, t);
                result = true;
            }

            if (hasFromGValue || hasToGValue)
            {
                lerpedValue.g = Mathf.Lerp(from.g, to.g, t);
                result = true;
            }

            if (hasFromBValue || hasToBValue)
            {
                lerpedValue.b = Mathf.Lerp(from.b, to.b, t);
                result = true;
            }

            if (hasFromAValue || hasToAValue)
            {
                lerpedValue.a = Mathf.Lerp(from.a, to.a, t);
                result = true;
            }

            // True when at least one channel was written.
            return result;
        }

        private static bool IsNaN(this float value)
        {
            return float.IsNaN(value);
        }

        public static bool LerpIfNotNaN(ref float lerpedValue, float initial, float from, float to, float t)
        {
            var hasFromValue = !from.IsNaN();
            var hasToValue = !to.IsNaN();

            // Same rule for a single float: a missing end takes the initial value. If both ends
            // are NaN, lerpedValue is left unchanged and false is returned.
            if (!hasFromValue && hasToValue) from = initial;
            if (hasFromValue && !hasToValue) to = initial;

            if (hasFromValue || hasToValue)
            {
                // Mathf.Lerp clamps t to 0..1, so curve values outside that range hold at the
                // ends.
                lerpedValue = Mathf.Lerp(from, to, t);
                return true;
            }

            return false;
        }
    }
}
