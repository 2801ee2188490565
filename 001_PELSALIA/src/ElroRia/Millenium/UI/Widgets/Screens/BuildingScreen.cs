/*
 * Runs a tabbed building screen whose upgrade area shows one of two tab widgets, chosen by whether
 * the building in the model's slot is under construction. InitializeData picks the starting tab
 * and spawns the header. OnInitialized hides the tab that does not apply. UpdateTabs swaps the
 * tabs on activation, and on task or cancellation events while the screen is visible.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millenium.Tasks.Events;

namespace ElroRia.Millenium.UI.Widgets.Screens
{
    [System.Serializable]
    public class BuildingScreen : ScreenWithTabs<BuildingScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(Widget))]
        protected BuildingScreenHeaderSlotContent Header;
        [SerializeField] private Widget _onUpgradeEmptyTab;
        [SerializeField] private Widget _defaultUpgradeTab;

        /// <summary>
        /// Resolves the slot id to a building id, then that id to a display name, both through
        /// BuildingSystem on each read.
        /// </summary>
        public override string Title => Systems.Get<BuildingSystem>().GetName(Systems.Get<BuildingSystem>().GetBuildingId(Model.BuildingSlotId));
        private bool IsUnderConstruction => Systems.Get<BuildingSystem>().IsBuildingUnderConstruction(Model.BuildingSlotId);

        /// <summary>
        /// Initialize model data
        /// </summary>
        /// <returns></returns>
        protected override IPromise InitializeData()
        {
            // Under construction, a screen set to open on the upgrade tab opens on the
            // empty-upgrade tab instead; other default tabs are left alone.
            if (IsUnderConstruction)
            {
                if (DefaultTab == _defaultUpgradeTab)
                {
                    Model.Set(_onUpgradeEmptyTab.Id);
                }
            }

            // The header is spawned only after base initialization resolves, with Set resetting
            // its parameters to this slot, description shown and building id -1.
            return base.InitializeData().ThenSequence(
                () => SpawnContentInLayout(Header, Header.Parameters.Set(Model.BuildingSlotId))
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Hides whichever of the two upgrade tabs does not match the construction state; the
            // matching one keeps its current visibility.
            SetTabVisibility(IsUnderConstruction ? _defaultUpgradeTab : _onUpgradeEmptyTab, false);
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            EventsManager.AddListener<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
            EventsManager.AddListener<ConstructionCancelSuccessEvent>(OnConstructionCancelEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            EventsManager.RemoveListener<ConstructionCancelSuccessEvent>(OnConstructionCancelEvent);
            EventsManager.RemoveListener<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
        }

        /// <summary>
        /// A screen shown again, once the screen opened over it closes, gets the tabs of the
        /// tasks that changed while it was hidden.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            UpdateTabs();
        }

        private void OnConstructionCancelEvent(ConstructionCancelSuccessEvent eventData)
        {
            // Only a visible screen refreshes its tabs; a hidden one refreshes them when it is
            // shown again.
            if (Visible)
                UpdateTabs();
        }

        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent buildingsUpdatedEvent)
        {
            if (Visible)
                UpdateTabs();
        }

        private void UpdateTabs()
        {
            // After these two calls exactly one of the upgrade tabs is visible.
            SetTabVisibility(_defaultUpgradeTab, !IsUnderConstruction);
            SetTabVisibility(_onUpgradeEmptyTab, IsUnderConstruction);
            string id = ActiveITab != null && ActiveITab.Widget != null ? ActiveITab.Widget.Id : string.Empty;
            // The open tab is switched only when one of the two upgrade tabs is active, so
            // unrelated tabs stay open while the upgrade tab follows the construction state.
            if (id == _onUpgradeEmptyTab.Id || id == _defaultUpgradeTab.Id)
            {
                OpenTab(IsUnderConstruction ? _onUpgradeEmptyTab.GetComponent<ITabWidget>() : _defaultUpgradeTab.GetComponent<ITabWidget>());
            }
        }
    }
}
