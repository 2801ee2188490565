/*
 * Turns UI request events into concrete screen and dialog openings. Awake registers one handler
 * per request type, and OnDestroy removes them all. Each handler resolves the ids it needs, builds
 * the screen's parameter object and sends an OpenScreen, OpenScreenWithTabs or OpenDialog event
 * that names an asset from the inspector-set references. Consumable requests consult
 * ConsumablesSystem to map an id to its category. Building requests consult BuildingSystem and,
 * for occupied slots, the building's prefab to find which screen to show.
 */
using System;
using ElroRia.Millenium.Buildings.Events;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Research.UI.Screens;
using ElroRia.Millenium.UI.Helpers.Events;
using ElroRia.Millenium.Units.Widgets.Production;
using ElroRia.Moonshots.Millenium.Buildings.City;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Helpers
{
    public class UiHelper : MoonshotsMonoBehaviour
    {
        [SerializeField]
        private AssetReference _consumablesScreen = null;

        [SerializeField]
        private AssetReference _buildingListScreen = null;

        [SerializeField]
        private AssetReference _consumableUsePackScreen = null;

        [SerializeField]
        private AssetReference _unitProductionScreen = null;

        [SerializeField]
        private AssetReference _trapProductionScreen = null;

        [SerializeField]
        private AssetReference _researchDetailsScreen = null;

        [SerializeField]
        private AssetReference _insufficientHardCurrencyDialog = null;

        [SerializeField]
        private AssetReference _hcShopScreen = null;

        private void Awake()
        {
            AddListeners();
        }

        private void OnDestroy()
        {
            RemoveListeners();
        }

        private void OnHardCurrencyActionRejectedEvent(
            HardCurrencyActionRejectedEvent eventData)
        {
            // Handed to the dialog through DialogParameters. When invoked, it first sends
            // CloseAllDialogs and then opens the hard-currency shop with no parameters.
            Action continueAction = () =>
            {
                EventsManager.SendEvent(new CloseAllDialogs());
                EventsManager.SendEvent(new OpenScreenWithTabs().Set(_hcShopScreen.AssetName, null));
            };

            EventsManager.SendEvent(new OpenDialog().Set(
                _insufficientHardCurrencyDialog.AssetName,
                new DialogParameters(continueAction)));
        }

        private void OnOpenConsumableScreenEvent(OpenConsumablesScreenEvent eventData)
        {
            ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();

            // Picks the category from the most specific id that is set: a consumable id wins, then
            // a subcategory id, then a category id, and each counts only when it is above zero.
            // Example: ConsumableWodId 0 and SubCategoryWodId 12 give GetSubCategoryCategory(12);
            // all three at zero give -1.
            int categoryId = eventData.ConsumableWodId > 0
                ? consumablesSystem.GetCategory(eventData.ConsumableWodId)
                : eventData.SubCategoryWodId > 0
                    ? consumablesSystem.GetSubCategoryCategory(eventData.SubCategoryWodId)
                    : eventData.CategoryWodId > 0
                        ? eventData.CategoryWodId
                        : -1;


            // A category of zero or below, whether it is the -1 default or comes from a lookup,
            // opens the screen without parameters, so no category is preselected.
            if (categoryId > 0)
            {
                ConsumablesScreenParamters screenParameters = new ConsumablesScreenParamters().Set(categoryId, -1);

                EventsManager.SendEvent(new OpenScreen().Set(_consumablesScreen.AssetName,
                    screenParameters));
            }
            else
            {
                EventsManager.SendEvent(new OpenScreen().Set(_consumablesScreen.AssetName));
            }
        }

        private void OnOpenConsumableUsePackScreenEvent(OpenConsumableUsePackScreenEvent eventData)
        {
            ConsumableUsePackScreenParameters consumableScreenParameters = new ConsumableUsePackScreenParameters()
                .Set(eventData.PackId, eventData.Cost);

            EventsManager.SendEvent(new OpenScreen().Set(
                _consumableUsePackScreen.AssetName, consumableScreenParameters));
        }

        private void OnOpenBuildingScreenEvent(OpenBuildingScreenEvent eventData)
        {
            BuildingSystem buildingSystem = Systems.Get<BuildingSystem>();
            // An occupied slot opens that building's own screen. An empty slot opens the building
            // list for the slot and ignores eventData.Parameters.
            if (buildingSystem.SlotHasBuilding(eventData.BuildingSlotId))
            {
                string prefabName = Systems.Get<BuildingSystem>().GetBuildingPrefabName(eventData.BuildingSlotId);

                // The screen name lives on the building prefab's BuildingView, so the prefab is
                // fetched first and the open request is sent only inside the Then callback, once
                // the prefab is provided.
                AssetProvider.GetPrefab(prefabName)
                             .Then(buildingPrefab =>
                             {
                                 string screenName = buildingPrefab.GetComponent<BuildingView>()
                                                                         .BuildingScreenPrefab.AssetName;
                                 // Parameters supplied with the event take precedence; otherwise
                                 // only the slot id is set.
                                 BuildingScreenParameters buildingScreenParameters =
                                     eventData.Parameters ??
                                     new BuildingScreenParameters().Set(eventData.BuildingSlotId, null, null);
                                 EventsManager.SendEvent(new OpenScreenWithTabs().Set(screenName,
                                     buildingScreenParameters, eventData.BuildingSlotId));
                             });
            }
            else
            {
                BuildingScreenParameters buildingScreenParameters =
                    new BuildingScreenParameters().Set(eventData.BuildingSlotId, null, null);

                EventsManager.SendEvent(new OpenScreen().Set(_buildingListScreen.AssetName,
                    buildingScreenParameters));
            }
        }

        private void OnOpenUnitProductionScreenEvent(OpenUnitProductionScreenEvent eventData)
        {
            // Unit and trap production screens share CombatAssetDetailScreenParameters. The two
            // handlers differ only in the id and screen asset, and the other two arguments are
            // fixed at 1 and 0.
            EventsManager.SendEvent(new OpenScreen().Set(
                _unitProductionScreen.AssetName,
                new CombatAssetDetailScreenParameters().Set(eventData.UnitId, 1, 0)));
        }

        private void OnOpenTrapProductionScreenEvent(OpenTrapProductionScreenEvent eventData)
        {
            EventsManager.SendEvent(new OpenScreen().Set(
                _trapProductionScreen.AssetName,
                new CombatAssetDetailScreenParameters().Set(eventData.TrapId, 1, 0)));
        }

        private void OnOpenResearchDetailsScreenEvent(OpenResearchDetailsScreenEvent eventData)
        {
            // The characteristic id goes both into SelectedCharacteristicWodId and into the extra
            // OpenScreen argument.
            EventsManager.SendEvent(new OpenScreen().Set(
                _researchDetailsScreen.AssetName,
                new ResearchDetailsScreenParameters{SelectedCharacteristicWodId = eventData.ResearchCharacteristicId}, eventData.ResearchCharacteristicId));
        }

        private void AddListeners()
        {
            // Each Add binds one event type to one handler. RemoveListeners undoes all of them
            // together, so a new handler needs only one line here.
            this.Listeners()
                .Add<HardCurrencyActionRejectedEvent>(OnHardCurrencyActionRejectedEvent)
                .Add<OpenConsumablesScreenEvent>(OnOpenConsumableScreenEvent)
                .Add<OpenConsumableUsePackScreenEvent>(OnOpenConsumableUsePackScreenEvent)
                .Add<OpenBuildingScreenEvent>(OnOpenBuildingScreenEvent)
                .Add<OpenUnitProductionScreenEvent>(OnOpenUnitProductionScreenEvent)
                .Add<OpenTrapProductionScreenEvent>(OnOpenTrapProductionScreenEvent)
                .Add<OpenResearchDetailsScreenEvent>(OnOpenResearchDetailsScreenEvent);
        }

        private void RemoveListeners()
        {
            // Called from OnDestroy, so a destroyed helper stops receiving every event registered
            // in AddListeners.
            this.Listeners().RemoveAll();
        }
    }
}
