using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Consumables.Events
{
    /// <summary>
    /// Event to purchase consumables from a store.
    /// </summary>
    public sealed class PurchaseConsumablesEvent : GameEvent
    {
        /// <summary>
        /// Wod id of the consumable which is used on the client.
        /// </summary>
        public int ConsumableWodId { get; private set; }

        /// <summary>
        /// Number of items to buy in one request; no range check is made here.
        /// </summary>
        public int Amount { get; private set; }

        /// <summary>
        /// Wod id of the store where the consumable is located.
        /// </summary>
        public int StoreId { get; private set; }

        /// <summary>
        /// Sets values which the event should have.
        /// </summary>
        /// <param name="consumableWodId"><see cref="ConsumableWodId"/></param>
        /// <param name="amount"><see cref="Amount"/></param>
        /// <param name="storeId"><see cref="StoreId"/></param>
        public PurchaseConsumablesEvent Set(int consumableWodId, int amount, int storeId)
        {
            // All three values are set together, so a reused instance never mixes ids from
            // different purchases.
            ConsumableWodId = consumableWodId;
            Amount = amount;
            StoreId = storeId;

            return this;
        }
    }
}
