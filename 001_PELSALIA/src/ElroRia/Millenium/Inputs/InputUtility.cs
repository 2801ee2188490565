/*
 * Static helpers that read Unity's touch state for one finger, or for the first touch when
 * fingerId is -1, and report position, press phase and whether that touch lies over an object the
 * current EventSystem tracks. The world input controllers poll them every frame; PointerDown and
 * PointerDownOnEventSystemObject split a new press by whether it lands on UI, and the down, held
 * and up checks answer only while exactly one touch is present.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElroRia.Millenium.Inputs
{
    public class InputUtility
    {
        /// <summary>
        /// Only the first touch matching fingerId is checked, and the method returns at once; with
        /// no touches the result is false, so a hovering mouse is never reported, and a null
        /// EventSystem.current also gives false.
        /// </summary>
        public static bool PointerOverEventSystemObject(int fingerId = -1)
        {
            if (Input.touchCount == 0)
            {
                return false;
            }

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                if (fingerId == -1 || touch.fingerId == fingerId)
                {
                    return EventSystem.current && EventSystem.current.IsPointerOverGameObject(touch.fingerId);
                }
            }

            return false;
        }

        /// <summary>
        /// Falls back to Input.mousePosition both when there are no touches and when the requested
        /// finger is not among the current touches.
        /// </summary>
        public static Vector3 PointerPosition(int fingerId = -1)
        {
            if (Input.touchCount == 0)
            {
                return Input.mousePosition;
            }

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                if (fingerId == -1 || touch.fingerId == fingerId)
                {
                    return touch.position;
                }
            }

            return Input.mousePosition;
        }

        public static bool PointerDown(int fingerId = -1)
        {
            // Exactly one touch is required, so the loop looks at one touch at most and a second
            // finger makes every phase check in this class return false.
            if (Input.touchCount != 1)
            {
                return false;
            }

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                if (fingerId == -1 || touch.fingerId == fingerId)
                {
                    // A press counts only in the frame its phase is Began and only if it is not
                    // over UI; PointerDownOnEventSystemObject below is the mirror case.
                    if (touch.phase == TouchPhase.Began && !PointerOverEventSystemObject(touch.fingerId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool PointerDownOnEventSystemObject(int fingerId = -1)
        {
            if (Input.touchCount != 1)
            {
                return false;
            }

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                if (fingerId == -1 || touch.fingerId == fingerId)
                {
                    if (touch.phase == TouchPhase.Began && PointerOverEventSystemObject(touch.fingerId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool PointerHeldDown(int fingerId = -1)
        {
            if (Input.touchCount != 1)
            {
                return false;
            }

            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);

                if (fingerId == -1 || touch.fingerId == fingerId)
                {
                    // Moved and Stationary both count, so a finger resting still reads as held;
                    // the Began and Ended frames do not.
                    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool PointerUp(int fingerId = -1)
        {
            if (Input.touchCount != 1)
            {
                return false;
            }

            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);

                if (fingerId == -1 || touch.fingerId == fingerId)
                {
                    // Only Ended counts; a touch whose phase is Canceled is not reported as up.
                    if (touch.phase == TouchPhase.Ended)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
