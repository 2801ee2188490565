/*
 * Carries no data; it only signals that hero equipment changed.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Events
{
    public sealed class HeroEquipmentUpdatedEvent : GameEvent
    {
    }
}
