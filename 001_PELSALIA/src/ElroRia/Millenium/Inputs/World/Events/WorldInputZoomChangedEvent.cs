/*
 * Sent by WorldZoomInputController with the pinch delta, positive when the fingers close and
 * negative when they spread, and the midpoint of the two touches in screen pixels.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class WorldInputZoomChangedEvent : GameEvent
    {
        public float ZoomDelta { get; private set; }
        public Vector2 ZoomScreenCoordinateCenter { get; private set; }

        public WorldInputZoomChangedEvent Set(float zoomDelta, Vector2 zoomScreenCoordinateCenter)
        {
            ZoomDelta = zoomDelta;
            ZoomScreenCoordinateCenter = zoomScreenCoordinateCenter;
            return this;
        }
    }
}
