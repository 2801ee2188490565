/*
 * Builds the screen listing what can be built in the slot named by the model's BuildingSlotId.
 * InitializeData chooses the list's entry prefab and entry parameters before anything is spawned.
 * When the building system reports available buildings, each one becomes a clickable building
 * entry. Otherwise the list shows requirement entries describing why the slot is locked. Title
 * bar, header and list are then spawned together, and the title is set afterwards in
 * OnInitialized.
 */
using System.Collections.Generic;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Config;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Buildings.Widgets.BuildingList
{
    public class BuildingListScreen : ScreenWidget<BuildingScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBar))]
        protected SlotContent TitleBar;
        
        [SerializeField]
        [SlotConstrain(typeof(BuildingListHeader))]
        protected SlotContent Header;
        
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent BuildingList;

        [SerializeField]
        private LocalizationKey _titleLocKey;
        [SerializeField]
        private AssetReference _buildingConstructionScreen;
        [SerializeField]
        private BuildingEntry _buildingEntry;
        [SerializeField]
        private CostsAndBenefitsRequirementEntry _requirementEntry;

        [SerializeField]
        [NotNull]
        private RequirementButtonParameters _requirementButtonParameters;
        
        protected override IPromise InitializeData()
        {
            // Clearing drops entries left from an earlier initialization. If neither branch
            // assigns new parameters (no available buildings and null locked requirements), the
            // list is spawned with no entries.
            BuildingList.Parameters.EntriesParameters.Clear();
            
            List<int> availableBuildingIds = Systems.Get<BuildingSystem>().GetAvailableBuildingsForSlotId(Model.BuildingSlotId);
            if (availableBuildingIds.Count > 0)
            {
                BuildingList.Parameters.EntryPrefab = _buildingEntry;
                // Each id becomes one entry pairing it with OnBuildingEntryClick, in the same
                // order; three available ids give three entries.
                BuildingList.Parameters.EntriesParameters = availableBuildingIds.ConvertAll<object>(
                    buildingId => new ItemAndActionParameters(buildingId, OnBuildingEntryClick));
            }
            else
            {
                // An empty list of available buildings is treated as a locked slot, so the same
                // list slot shows requirement entries instead.
                BuildingList.Parameters.EntryPrefab = _requirementEntry;
                
                List<object> entryParameters = new List<object>();
                var lockedSlotRequirements = Systems.Get<MillenniumBuildingSystem>().GetLockedSlotRequirements(Model.BuildingSlotId);
                // A null result leaves the cleared parameters, so nothing is shown; an empty array
                // assigns an empty list.
                if (lockedSlotRequirements != null)
                {
                    for (int i = 0; i < lockedSlotRequirements.Length; i++)
                    {
                        entryParameters.Add(RequirementEntryParameters.CreateRequirementParam(lockedSlotRequirements[i],
                            _requirementButtonParameters));
                    }

                    BuildingList.Parameters.EntriesParameters = entryParameters;
                }
            }
            
            // The four promises are combined with Promise.All rather than chained, so the spawns
            // are not ordered relative to each other.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TitleBar),
                SpawnContentInLayout(Header),
                SpawnContentInLayout(BuildingList, BuildingList.Parameters)
            );
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();

            // Runs after base.OnInitialized, once the title bar content has been spawned, so
            // As<ScreenTitleBar> has a widget to set the title on.
            TitleBar.As<ScreenTitleBar>().SetTitle(_titleLocKey);
        }

        private void OnBuildingEntryClick(int buildingId)
        {
            // A click on a building whose requirements are not fulfilled does nothing; no screen
            // opens and no message is sent.
            if (Systems.Get<BuildingSystem>().IsRequirementsFulfilled(buildingId))
            {
                EventsManager.SendEvent(new OpenScreen().Set(_buildingConstructionScreen.AssetName,
                    new BuildingConstructionScreenParameters().Set(Model.BuildingSlotId, buildingId)));
            }
        }
    }
}
