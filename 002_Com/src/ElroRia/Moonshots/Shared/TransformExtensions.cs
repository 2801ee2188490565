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
    }
}
