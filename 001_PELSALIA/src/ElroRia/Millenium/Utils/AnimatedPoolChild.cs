/*
 * Recycles the nearest AnimatedPoolObject found on this object or its parents, and does nothing
 * when there is none.
 */
namespace ElroRia.Millenium.Utils
{
    using UnityEngine;

    public class AnimatedPoolChild : MonoBehaviour
    {
        #region Public methods

        public void Recycle()
        {
            var parentWithPool = gameObject.GetComponentInParent<AnimatedPoolObject>();
            if (parentWithPool != null)
            {
                parentWithPool.Recycle();
            }
        }

        #endregion Public methods
    }
}
