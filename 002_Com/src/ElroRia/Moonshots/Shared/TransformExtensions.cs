using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Reparents without keeping the world position and resets the scale to one, so a widget
        /// takes the size its new parent gives it.
        /// </summary>
        public static void SetParentAndResetScale(this Transform transform, Transform parent)
        {
            transform.SetParent(parent, false);
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Back to the parent's origin, unrotated, at scale one.
        /// </summary>
        public static void ResetTransform(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
    }
}
