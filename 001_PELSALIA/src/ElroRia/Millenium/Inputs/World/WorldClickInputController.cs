/*
 * Turns a short single-touch tap on the 3D world into a click. On each press it records the
 * position and broadcasts a pointer-down event with the raycast hit. On release, if the finger
 * moved less than the threshold and the ray hits something outside the UI, it broadcasts
 * WorldClickedEvent, runs the IWorldObjectClickable handlers on the hit object and plays the click
 * sound. GetRaycastHit keeps the last sorted hit list and an index between calls, so repeated taps
 * on one stack of overlapping clickables step through them in turn.
 */
using System;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ElroRia.Millenium.Inputs.World
{
    public class WorldClickInputController : WorldInputController
    {
        [SerializeField]
        private float _clickDistanceTreshold = 0.07f;
        [SerializeField]
        private AudioAsset _clickSound;

        private Vector3 _pointerDownPosition;
        /// <summary>
        /// One cached instance per event type is refilled with Set and resent, so listeners receive
        /// the same object on every send.
        /// </summary>
        WorldInputPointerDownEvent _worldInputPointerDownEventData = new WorldInputPointerDownEvent();
        WorldClickedEvent _worldClickedEvent = new WorldClickedEvent();

        /// <summary>
        /// These hold the sorted hits from the previous GetRaycastHit call and the index of the hit
        /// to return next. Together they let repeated taps at one spot cycle through overlapping
        /// clickables.
        /// </summary>
        private RaycastHit[] _hits;
        private int _hitIndex;

        private bool ClickDistanceIsValid
        {
            // Measured from the last press recorded by UpdatePointerDown; before any press that is
            // the zero vector.
            get { return (InputUtility.PointerPosition() - _pointerDownPosition).magnitude < _clickDistanceTreshold * Screen.dpi; }
        }

        private void Update()
        {
            // The press-side raycast refreshes _hits, so the release-side raycast in UpdateClick
            // can tell whether the stack under the pointer is unchanged.
            UpdatePointerDown();
            UpdateClick();
        }

        private void UpdatePointerDown()
        {
            // The press position is recorded on every press and is used by the next click check.
            if (InputUtility.PointerDown())
            {
                RaycastHit worldInputHit;
                _pointerDownPosition = InputUtility.PointerPosition();
                // Called without incrementing, so the press reports the hit the coming release
                // will click and stores _hits for that release to compare against.
                GetRaycastHit(out worldInputHit);

                EventsManager.SendEvent(_worldInputPointerDownEventData.Set(InputUtility.PointerPosition(), worldInputHit));
            }
        }

        private void UpdateClick()
        {
            RaycastHit hit;
            // Needs a single touch that just ended within the click distance and a ray that struck
            // something; the incrementing raycast moves _hitIndex on for the next tap.
            if (InputUtility.PointerUp()
                && ClickDistanceIsValid
                && GetRaycastHit(out hit, true))
            {
                GameObject gameObject = hit.transform.gameObject;

                // A touch over UI suppresses the world click even when the ray struck a world
                // object behind it.
                if (!InputUtility.PointerOverEventSystemObject())
                {
                    EventsManager.SendEvent(_worldClickedEvent.Set(gameObject));

                    InputEvent inputEvent = new InputEvent(EventSystem.current, hit);
                    // ExecuteEvents finds every IWorldObjectClickable component on this object and
                    // calls HandleWorldObjectClickable for each, passing inputEvent.
                    ExecuteEvents.Execute<IWorldObjectClickable>(gameObject, inputEvent, HandleWorldObjectClickable);

                    Systems.Get<DynamicAudioSystem>().Play(_clickSound);
                }
            }
        }

        /// <summary>
        /// Returns false with a default hit when there is no main camera or nothing is struck;
        /// otherwise it returns the hit at _hitIndex, advancing it when incrementHitIndex is set.
        /// </summary>
        protected bool GetRaycastHit(out RaycastHit hit, bool incrementHitIndex = false)
        {
            hit = new RaycastHit();

            Camera mainCamera = Camera.main;
            if (mainCamera == null)
            {
                return false;
            }

            // combine the culling masks of all cameras with the main camera's
            int combinedCullingMask = mainCamera.cullingMask;
            for (int index = 0; index < Camera.allCameras.Length; index++)
            {
                combinedCullingMask = combinedCullingMask | Camera.allCameras[index].cullingMask;
            }

            // The ray always starts from the main camera at Input.mousePosition, but the combined
            // mask lets it hit layers that only another camera renders.
            Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, combinedCullingMask);

            // Draws the ray in the Scene view for one second.
            Debug.DrawRay(ray.origin, ray.direction * 10000, Color.green, 1.0f);

            // After sorting, clickables come first by Priority and then by Id, so index 0 is the
            // preferred target.
            Array.Sort(hits, WorldObjectClickableComparer);
            bool sameHits = _hits != null && hits.Length == _hits.Length;

            int firstClickableIndex = 0;

            // Walks the hits while they still match the previous call's transforms and stops at
            // the first one that is not clickable or blocks raycasts. firstClickableIndex lands on
            // that hit and caps how far _hitIndex may go. Example: for A, B (blocking), C it ends
            // at 1, so taps alternate between A and B.
            for (; firstClickableIndex < hits.Length && sameHits; firstClickableIndex++)
            {
                sameHits = hits[firstClickableIndex].transform == _hits[firstClickableIndex].transform;
                IWorldObjectClickable clickable = hits[firstClickableIndex].transform.GetComponent<IWorldObjectClickable>();
                if (clickable == null || clickable.BlocksRaycasts)
                {
                    break;
                }
            }

            // Stored before the reset check so the next call compares against this call's hits.
            _hits = hits;

            // The index restarts at the top if the stack changed, if it ran past the end or past
            // the first blocker, or if the hit at it is not clickable. Example with non-blocking
            // A, B, C: taps return A, B, then C, after which 3 >= 3 resets the index and A comes
            // again.
            if (!sameHits || _hitIndex >= hits.Length || _hitIndex > firstClickableIndex || hits[_hitIndex].transform.GetComponent<IWorldObjectClickable>() == null)
            {
                _hitIndex = 0;
            }

            if (_hitIndex < hits.Length && hits.Length > 0)
            {
                hit = hits[_hitIndex];

                if (incrementHitIndex)
                {
                    ++_hitIndex;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Sort order: clickables before non-clickables, then higher Priority, then higher Id. Two
        /// non-clickables compare as equal.
        /// </summary>
        private static int WorldObjectClickableComparer(RaycastHit hit1, RaycastHit hit2)
        {
            IWorldObjectClickable clickable1 = hit1.transform.GetComponent<IWorldObjectClickable>();
            IWorldObjectClickable clickable2 = hit2.transform.GetComponent<IWorldObjectClickable>();

            if (clickable1 != null && clickable2 != null)
            {
                if (clickable1.Priority == clickable2.Priority)
                {
                    if (clickable1.Id == clickable2.Id)
                    {
                        return 0;
                    }

                    // Example: with equal Priority and Ids 7 and 3 this returns -1, so Id 7 sorts
                    // first.
                    return clickable1.Id > clickable2.Id ? -1 : 1;
                }

                return clickable1.Priority > clickable2.Priority ? -1 : 1;
            }

            if (clickable1 == null && clickable2 == null)
            {
                return 0;
            }

            return clickable1 != null ? -1 : 1;
        }

        protected void HandleWorldObjectClickable(IWorldObjectClickable interfaceOwner, BaseEventData eventData)
        {
            // Second parameter in Execute must be derived from BaseEventData for overload to work
            // that's the reason to cast "BaseEventData" to "InputEvent"
            if (interfaceOwner.IsClickable)
            {
                // eventData is the InputEvent built in UpdateClick, so the cast gives handlers the
                // raycast hit; handlers reporting IsClickable false are skipped.
                interfaceOwner.OnWorldObjectClicked(eventData as InputEvent);
            }
        }
    }
}
