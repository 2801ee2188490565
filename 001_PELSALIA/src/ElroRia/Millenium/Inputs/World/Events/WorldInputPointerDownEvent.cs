/*
 * Carries the screen position and raycast hit of a new world press; the hit is a default
 * RaycastHit when the ray struck nothing. WorldScrollInputController uses the position as its drag
 * origin.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class WorldInputPointerDownEvent : GameEvent
    {
        public RaycastHit Hit { get; private set; }
        public Vector3 PointerPosition { get; private set; }

        public WorldInputPointerDownEvent Set(Vector3 pointerPosition, RaycastHit hit)
        {
            PointerPosition = pointerPosition;
            Hit = hit;
            return this;
        }
    }
}
