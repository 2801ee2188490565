/*
 * Event asking CameraShake to shake; each Set fills one value and returns the event for chaining,
 * and a value left null makes CameraShake use its own default.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Cameras.Events
{
    public class ShakeCameraEvent : GameEvent
    {
        public Vector3? Magnitude { get; private set; }
        public float? Duration { get; private set; }
        
        public ShakeCameraEvent Set(Vector3 magnitude)
        {
            Magnitude = magnitude;

            return this;
        }

        public ShakeCameraEvent Set(float duration)
        {
            Duration = duration;
            
            return this;
        }
    }
}
