/*
 * Sent by WorldScrollInputController on each frame a running drag moves, with the current and
 * previous-frame positions; their difference is that frame's movement.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class WorldInputScrollUpdatedEvent : GameEvent
    {
        public Vector3 PointerPosition { get; private set; }
        public Vector3 PointerPreviousPosition { get; private set; }

        public WorldInputScrollUpdatedEvent Set(Vector3 pointerPosition, Vector3 pointerPreviousPosition)
        {
            PointerPosition = pointerPosition;
            PointerPreviousPosition = pointerPreviousPosition;
            return this;
        }
    }
}
