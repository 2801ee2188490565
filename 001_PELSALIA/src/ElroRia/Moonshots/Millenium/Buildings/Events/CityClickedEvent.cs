/*
 * Event carrying the GameObject that was clicked in the city; Set assigns it and returns the same
 * instance for chaining.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Buildings.Events
{
    public sealed class CityClickedEvent : GameEvent
    {
        public GameObject Target { get; private set; }

        public CityClickedEvent Set(GameObject target)
        {
            Target = target;
            return this;
        }
    }
}
