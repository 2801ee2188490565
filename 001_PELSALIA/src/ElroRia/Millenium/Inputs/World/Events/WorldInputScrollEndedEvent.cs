/*
 * Sent by WorldScrollInputController when a drag ends, holding the pointer position in this frame
 * and in the previous frame, so listeners can derive the final movement.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class WorldInputScrollEndedEvent : GameEvent
    {
        public Vector3 PointerPosition { get; private set; }
        public Vector3 PointerPreviousPosition { get; private set; }

        public WorldInputScrollEndedEvent Set(Vector3 pointerPosition, Vector3 pointerPreviousPosition)
        {
            PointerPosition = pointerPosition;
            PointerPreviousPosition = pointerPreviousPosition;
            return this;
        }
    }
}
