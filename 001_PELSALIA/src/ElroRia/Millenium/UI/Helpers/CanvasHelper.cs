/*
 * Switches the attached Canvas on when a layout initializes and off when it is disposed; widget
 * initialization changes nothing.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Helpers
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasHelper : MonoBehaviour, ISpawnable
    {
        private Canvas _canvas;

        /// <summary>
        /// Looks up the Canvas on first use and caches it; RequireComponent makes sure the lookup
        /// has a Canvas to find.
        /// </summary>
        private Canvas Canvas
        {
            get
            {
                if (_canvas == null)
                {
                    _canvas = GetComponent<Canvas>();
                }

                return _canvas;
            }
        }

        public void OnLayoutDispose()
        {
            Canvas.enabled = false;
        }

        public void OnLayoutInitialize()
        {
            Canvas.enabled = true;
        }

        public void OnWidgetInitialized()
        { }
    }
}
