/*
 * Carries the GameObject struck by a world click; WorldClickInputController refills one cached
 * instance through Set for every click.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class WorldClickedEvent : GameEvent
    {
        public GameObject ClickedObject { get; private set; }

        public WorldClickedEvent Set(GameObject clickedObject)
        {
            ClickedObject = clickedObject;
            return this;
        }
    }
}
