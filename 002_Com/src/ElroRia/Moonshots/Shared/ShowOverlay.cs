using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Sent when a dialog is shown, to show the overlay in the given container behind it.
    /// </summary>
    public class ShowOverlay : GameEvent
    {
        public Transform Container { get; private set; }

        public ShowOverlay Set(Transform container)
        {
            Container = container;
            return this;
        }
    }
}
