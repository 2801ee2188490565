/*
 * Hands its game object to the shared Recycle extension, so recycling can be triggered through a
 * component call.
 */
namespace ElroRia.Millenium.Utils
{
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class AnimatedPoolObject : MonoBehaviour
    {
        #region Public methods

        public void Recycle()
        {
            gameObject.Recycle();
        }

        #endregion Public methods
    }
}
