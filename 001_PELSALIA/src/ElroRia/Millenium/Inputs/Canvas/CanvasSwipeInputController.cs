/*
 * Tracks a horizontal drag that starts on an EventSystem object and reports it as events. A press
 * sends a started event. Each held frame sends the distance. A release sends an ended event, plus
 * a swipe event when the drag passed the threshold. Distance is the pointer's current x minus its
 * x at press, so a positive value means a rightward drag.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Inputs.Canvas.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.Canvas
{
    public class CanvasSwipeInputController : MonoBehaviour
    {
        #region Public: Editor Variables / Global Accessors


        public float SwipeDistanceThreshold = 200f;
        // Override serialized value based on screen width
        private void Start()
        {
            // Example: a 1080-pixel-wide screen gives a threshold of 270, which replaces both the
            // 200 default and any value set in the editor.
            SwipeDistanceThreshold = Screen.width * 0.25f;
        }

        #endregion

        #region Private: Editor Variables

        private float _distanceTraveled;
        private Vector3 _startingMousePosition;

        private bool _tracking;

        #endregion

        #region Private: Unity Messages

        private void Update()
        {

            // A new press restarts tracking from zero and wins over the release branch within the
            // same frame.
            if (InputUtility.PointerDownOnEventSystemObject())
            {
                _startingMousePosition = Input.mousePosition;
                _distanceTraveled = 0f;
                _tracking = true;
                EventsManager.SendEvent(new ScrollCanvasHorizontalStartedEvent());
            }
            else if (_tracking && InputUtility.PointerUp())
            {
                // send scroll ended
                EventsManager.SendEvent(new ScrollCanvasHorizontalEndedEvent());

                // determine if this qualifies as a swipe event
                if (Mathf.Abs(_distanceTraveled) > SwipeDistanceThreshold)
                {
                    // Set(true) goes with a rightward drag and Set(false) with a leftward one. The
                    // distance tested is the one from the last held frame.
                    if (Mathf.Sign(_distanceTraveled) > 0)
                    {
                        EventsManager.SendEvent(new SwipeCanvasHorizontalEvent().Set(true));
                    }
                    else if (Mathf.Sign(_distanceTraveled) < 0)
                    {
                        EventsManager.SendEvent(new SwipeCanvasHorizontalEvent().Set(false));
                    }
                }

                _tracking = false;
            }

            // Runs after the release branch has cleared tracking, so no distance event is sent on
            // the release frame.
            if (_tracking && InputUtility.PointerHeldDown())
            {
                // update distance traveled
                _distanceTraveled = Input.mousePosition.x - _startingMousePosition.x;
                // send updated distance traveled
                EventsManager.SendEvent(new ScrollCanvasHorizontalEvent().Set(_distanceTraveled));
            }
        }

        #endregion
    }
}
