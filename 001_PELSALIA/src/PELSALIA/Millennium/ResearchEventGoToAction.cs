/*
 * Go-to action for research events. It finds a laboratory building and picks the slot that holds
 * the most upgraded one. It then sends an event that opens that building's screen on the research
 * categories tab.
 */
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Buildings.Events;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ResearchEventGoToAction : ScheduledEventGoToAction
    {
        [SerializeField] private AssetReference _researchCategoriesTab;

        #region GoToAction
        public override void GoToAction(ScheduledEvent scheduledEvent)
        {
            MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            // The result must be non-null, because its Id is read on the next line to choose the
            // slot.
            IBuildingWod libraryBuilding =
                buildingSystem.GetAnyBuildingOfCharacteristic(buildingSystem.Helper.LaboratoryCharacteristicId.Id);
            int bestSlotIndex = buildingSystem.GetBuildingSlotWithMostUpgradedBuilding(libraryBuilding.Id);
            BuildingScreenParameters smallWidgetParameters = new BuildingScreenParameters();
            // An empty BuildingScreenParameters is passed as the nested widget parameters. The
            // slot index goes into both these parameters and the event, and the two must match.
            BuildingScreenParameters buildingScreenParameters = new BuildingScreenParameters()
                .Set(bestSlotIndex, _researchCategoriesTab.AssetName, smallWidgetParameters)
                .SetTimedActionShouldCloseScreen(false);
            OpenBuildingScreenEvent openBuildingScreenEvent = new OpenBuildingScreenEvent()
                .Set(bestSlotIndex, buildingScreenParameters);
            EventsManager.SendEvent(openBuildingScreenEvent);
        }
        #endregion
    }
}
