/*
 * Carries no data; receiving it only signals that crafting inventory changed.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Events
{
    public class CraftingInventoryUpdatedEvent : GameEvent
    {
    }
}
