/*
 * Game event carrying one Renderer that only Set can assign; Set returns the event itself so calls
 * can be chained.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class ShowPositionIndicatorEvent : GameEvent
    {
        public Renderer Renderer { get; private set; }

        public ShowPositionIndicatorEvent Set(Renderer renderer)
        {
            Renderer = renderer;

            return this;
        }
    }
}
