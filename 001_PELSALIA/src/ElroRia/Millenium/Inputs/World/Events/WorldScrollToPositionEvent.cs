/*
 * Carries a target Position; Set stores it and returns the same instance, so a sender can fill and
 * send it in one expression.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class WorldScrollToPositionEvent : GameEvent
    {
        public Vector3 Position { get; private set; }

        public WorldScrollToPositionEvent Set(Vector3 position)
        {
            Position = position;
            return this;
        }
    }
}
