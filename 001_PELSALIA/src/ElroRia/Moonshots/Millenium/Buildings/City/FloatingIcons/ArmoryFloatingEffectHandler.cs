/*
 * Makes an armory show a manufacture icon when its building task needs no help and a crafting
 * queue is free, and re-checks the icon whenever a crafting task updates.
 */
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.City.FloatingIcons
{
    public sealed class ArmoryFloatingEffectHandler : BuildingFloatingEffectHandler
    {
        protected override string SecondaryTaskToCheck => "CRAFTING";
        protected override FloatingActionType SecondaryTaskFloatingActionType => FloatingActionType.Manufacture;

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<CraftingTaskUpdatedEvent>(OnCraftingTaskUpdatedEvent);
        }

        private void OnCraftingTaskUpdatedEvent(CraftingTaskUpdatedEvent eventData) => UpdateData();
    }
}
