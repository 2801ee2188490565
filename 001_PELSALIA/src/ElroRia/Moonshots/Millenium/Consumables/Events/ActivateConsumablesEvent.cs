using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Consumables.Events
{
    /// <summary>
    /// Event to activate consumables on the player's account
    /// </summary>
    public sealed class ActivateConsumablesEvent : GameEvent
    {
        /// <summary>
        /// Wod id of the consumable which is used on the client.
        /// </summary>
        public Dictionary<int, int> Consumables { get; private set; }

        /// <summary>
        /// Sets values which the event should have.
        /// </summary>
        /// <param name="consumables">Wod id of the consumable</param>
        public ActivateConsumablesEvent Set(Dictionary<int, int> consumables)
        {
            // The dictionary is stored by reference, so later changes by the caller show up in the
            // event.
            Consumables = consumables;

            // Returning this lets the event be built and sent in one expression.
            return this;
        }
    }
}
