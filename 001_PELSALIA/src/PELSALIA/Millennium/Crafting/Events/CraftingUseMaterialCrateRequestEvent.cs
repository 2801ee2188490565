/*
 * Requests opening an amount of one material crate consumable; Set stores both values through
 * private setters and returns the instance for chaining.
 */
using PELSALIA.Millennium.Crafting.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Events
{
    public class CraftingUseMaterialCrateRequestEvent : GameEvent
    {
        public int ConsumableId { get; private set; }
        public int Amount { get; private set; }

        public CraftingUseMaterialCrateRequestEvent Set(int consumableId, int amount)
        {
            ConsumableId = consumableId;
            Amount = amount;

            return this;
        }
    }
}
