/*
 * Rescales the sibling EventSystem's pixel drag threshold once at startup by screen DPI over 96,
 * keeping drag distance roughly constant physically.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ElroRia.Millenium.Inputs
{
    [RequireComponent(typeof(EventSystem))]
    public class DragThresholdFixer : MonoBehaviour
    {
        private const int REFERENCE_DPI = 96;

        private void Start()
        {
            EventSystem eventSystem = GetComponent<EventSystem>();
            // Example: a threshold of 5 at 480 dpi becomes 5 * 480 / 96 = 25 pixels; the cast
            // truncates.
            eventSystem.pixelDragThreshold = (int) (eventSystem.pixelDragThreshold * Screen.dpi / REFERENCE_DPI);
        }
    }
}
