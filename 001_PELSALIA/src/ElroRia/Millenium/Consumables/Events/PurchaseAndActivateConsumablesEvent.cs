using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables.Events;

namespace ElroRia.Millenium.Consumables.Events
{
    /// <summary>
    /// Event to purchase and activate a preset of consumables.
    /// </summary>
    public class PurchaseAndActivateConsumablesEvent : GameEvent
    {
        /// <summary>
        /// Stored as given, so the caller must not change the dictionary before the event is
        /// handled.
        /// </summary>
        public Dictionary<int, int> Consumables { get; private set; }

        /// <summary>
        /// Sets values which the event should have.
        /// </summary>
        /// <param name="consumables">Wod id of the consumable</param>
        public PurchaseAndActivateConsumablesEvent Set(Dictionary<int, int> consumables)
        {
            // The reference is kept as it is; a null dictionary is passed on without a check.
            Consumables = consumables;
            
            return this;
        }
    }
}
