/*
 * Sent by WorldScrollInputController when a drag first passes its start threshold, carrying the
 * pointer's screen position in that frame.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class WorldInputScrollStartedEvent : GameEvent
    {
        public Vector3 PointerPosition { get; private set; }

        public WorldInputScrollStartedEvent Set(Vector3 pointerPosition)
        {
            PointerPosition = pointerPosition;
            return this;
        }
    }
}
