/*
 * BaseEventData that carries a RaycastHit, letting ExecuteEvents hand a click's hit to
 * IWorldObjectClickable handlers in WorldClickInputController.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ElroRia.Millenium.Inputs.World
{
    public class InputEvent : BaseEventData
    {
        public InputEvent(EventSystem eventSystem, RaycastHit hitinfo) : base(eventSystem)
        {
            HitInfo = hitinfo;
        }

        public RaycastHit HitInfo { get; protected set; }
    }
}
