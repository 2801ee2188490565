/*
 * Header for the armory building that refreshes its task list whenever a CraftingTaskUpdatedEvent
 * arrives. It keeps the base listeners and adds that one after them. Its secondary task type
 * "CRAFTING" is the same string CraftingTask.Type returns.
 */
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millenium.Buildings.Widgets;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public sealed class ArmoryBuildingHeader : BuildingHeader
    {
        private void OnUpdatedEvent(CraftingTaskUpdatedEvent eventData)
        {
            RefreshTaskList();
        }

        // METHODS
        //-----------------------------------------------------
        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners()
                .Add<CraftingTaskUpdatedEvent>(OnUpdatedEvent);
        }

        /// <summary>
        /// Base listeners are removed first; RemoveAll is then called on this header's listener
        /// set.
        /// </summary>
        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            this.Listeners()
                .RemoveAll();
        }

        // PROPERTIES
        //-----------------------------------------------------
        protected override string SecondaryTask => "CRAFTING";
    }
}
