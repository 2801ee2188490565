/*
 * Routes "go to" requests to the screen, map position or building they point at. Each request
 * arrives as a GoToEvent, and OnGoToEvent looks its type up in _eventHandlers to pick a handler.
 * Before the call it stores the event's Parameters in _paramHelper, which the resource and
 * consumable boost handlers read as an extra argument. The handlers do their work by sending
 * further events: opening screens or dialogs, switching game state, moving the world map or
 * focusing a city slot. A separate table, rebuilt whenever the game config is downloaded, maps
 * numeric config ids to GoToType values for callers that hold only an id.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Buildings.Events;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.UI.Helpers.Events;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.UnlockTree.Data;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace ElroRia.Millenium.UI.GoTo
{
    public class GoToSystem : MonoBehaviour, ISystem
    {
        /// <summary>
        /// Screen and dialog assets set in the Unity inspector; handlers pass their AssetName into
        /// open-screen events or building screen parameters.
        /// </summary>
        [SerializeField] private AssetReference _miningRigUpgradeTab;
        [SerializeField] private AssetReference _buildingUpgradeTab;
        [SerializeField] private AssetReference _unitInventoryTab;
        [SerializeField] private AssetReference _trapInventoryTab;
        [SerializeField] private AssetReference _goToMapConfirmationDialog;
        [SerializeField] private AssetReference _createAllianceScreen;
        [SerializeField] private AssetReference _incentivizedAllianceDialog;
        [SerializeField] private AssetReference _incentivizedAllianceRewardDialog;
        [SerializeField] private AssetReference _consumableUseBoostScreen;
        [SerializeField] private AssetReference _dailyMissionsScreen;
        [SerializeField] private AssetReference _allianceMissionScreen;

        /// <summary>
        /// Config id to GoToType lookup, filled only by SetGameConfig, so it stays empty until the
        /// first config download.
        /// </summary>
        private readonly Dictionary<int, GoToType> _goToTypes = new Dictionary<int, GoToType>();
        /// <summary>
        /// One handler per GoToType, each taking the event's TargetWodId; a type with no entry here
        /// is silently ignored by OnGoToEvent.
        /// </summary>
        private readonly Dictionary<GoToType, Action<int>> _eventHandlers = new Dictionary<GoToType, Action<int>>();

        /// <summary>
        /// Extra argument of the GoToEvent being dispatched, overwritten (possibly with null)
        /// before every handler call. GoToGetResource unboxes it as long and
        /// GoToConsumableUseBoostScreen as int, so a boxed value of another type makes those casts
        /// throw.
        /// </summary>
        private object _paramHelper;

        /// <summary>
        /// Cached on first access; if the lookup gives null, the next access tries again.
        /// </summary>
        private MillenniumBuildingSystem _buildingSystem;
        private MillenniumBuildingSystem BuildingSystem
        {
            get
            {
                if (_buildingSystem == null)
                {
                    _buildingSystem = Systems.Get<MillenniumBuildingSystem>();
                }

                return _buildingSystem;
            }
        }

        private ITaskSystem _taskSystem;
        public ITaskSystem TaskSystem
        {
            get
            {
                if (_taskSystem == null)
                {
                    _taskSystem = Systems.Get<ITaskSystem>();
                }

                return _taskSystem;
            }
        }

        #region SystemInit

        /// <summary>
        /// Listeners and the handler table are set up here, and the config callback fills
        /// _goToTypes later.
        /// </summary>
        public void AwakeSystem()
        {
            AddListeners();
            AddCheats();

            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(SetGameConfig);
        }

        public void PostAwakeSystem()
        {
        }

        #endregion

        private void OnDestroy()
        {
            RemoveListeners();
        }

        /// <summary>
        /// The "GoTo" debug command sends a normal GoToEvent, so it takes the same dispatch path as
        /// in-game requests.
        /// </summary>
        private void AddCheats()
        {
            CommandHandlers.RegisterCommandHandler<GoToType, int>(CheatGoToUnit, "GoTo");
        }

        private static void CheatGoToUnit(GoToType type, int targetId)
        {
            EventsManager.SendEvent(new GoToEvent().Set(type, targetId));
        }

        /// <summary>
        /// Unknown ids, or any id before the config has arrived, map to GoToType.None.
        /// </summary>
        public GoToType GetTypeFromId(int goToTypeId)
        {
            return _goToTypes.TryGetValue(goToTypeId, out GoToType result) ? result : GoToType.None;
        }

        private void SetGameConfig(GameConfigScriptable config)
        {
            GameConfig gameConfig = config.GameConfig;

            // Cleared first so ids dropped from a new config no longer resolve; if an id appears
            // twice, the later entry wins.
            _goToTypes.Clear();
            for (int i = 0; i < gameConfig.GoToTypes.Length; i++)
            {
                var goTypeWod = gameConfig.GoToTypes[i];
                _goToTypes[goTypeWod.Id] = goTypeWod.Type;
            }
        }

        private void OnGoToEvent(GoToEvent eventData)
        {
            if (_eventHandlers.ContainsKey(eventData.Type))
            {
                // Stored before invoking so the handler can read it; it is never reset afterwards
                // and keeps the last event's value.
                _paramHelper = eventData.Parameters;
                _eventHandlers[eventData.Type].Invoke(eventData.TargetWodId);
            }
        }

        private void GoToGetResource(int targetWodId)
        {
            // A missing parameter becomes 0, and a present one must be a boxed long.
            var paramHelper = _paramHelper != null ? (long)_paramHelper : 0L;
            EventsManager.SendEvent(new OpenConsumableUsePackScreenEvent().Set(targetWodId, paramHelper));
        }

        private void GoToWorldMap(int targetWodId)
        {
            // Id 1 asks for confirmation first; the dialog's affirmative action does the same
            // close-and-switch as the direct branch. Any other id, including the 0 passed by
            // GoToMercBase and GoToVein, switches to the world map right away.
            if (targetWodId == 1)
            {
                EventsManager.SendEvent(new OpenDialog().Set(_goToMapConfirmationDialog.AssetName,
                    new DialogParameters(() =>
                    {
                        EventsManager.SendEvent<CloseAllScreens>(null);
                        EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
                    }, null, null), true));
            }
            else
            {
                EventsManager.SendEvent<CloseAllScreens>(null);
                EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
            }
        }

        private void GoToMercBase(int targetWodId)
        {
            GoToWorldMap(0);
        }

        private void GoToSpaceport(int targetWodId)
        {
            // Screens close and the state switches before the map is moved to the spaceport at
            // index 0.
            EventsManager.SendEvent<CloseAllScreens>(null);
            EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
            WorldMapCoordinates spaceportCoordinates =
                Systems.Get<WorldMapSystem>().GetSpaceportCoordinatesAt(0);
            EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(spaceportCoordinates));
        }

        private void GoToProspecting(int targetWodId)
        {
            // When prospecting isn't possible, a new GoToEvent for the world map with id 0 is
            // sent, so it goes back through OnGoToEvent and skips the confirmation dialog.
            if (Systems.Get<Prospecting.ProspectingSystem>().CanProspect)
            {
                EventsManager.SendEvent<CloseAllScreens>(null);
                EventsManager.SendEvent<HudHeaderWorldMapEvent>(null);
                EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(Systems.Get<WorldMapSystem>().PlayerBasePosition));
                EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PROSPECTING));
            }
            else
            {
                EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToWorldMap, 0));
            }
        }

        private void GoToVein(int targetWodId)
        {
            GoToWorldMap(0);
        }
        
        private void GoToShopSubCategory(int targetWodId)
        {
            EventsManager.SendEvent(new OpenConsumablesScreenEvent().SetSubCategory(targetWodId));
        }

        /// <summary>
        /// targetWodId is a building characteristic id; if no such building exists yet,
        /// GetOrSelectBuilding has already redirected the player and this returns.
        /// </summary>
        private void GoToHighestBuilding(int targetWodId)
        {
            IBuildingWod buildingWod = GetOrSelectBuilding(targetWodId);

            if (buildingWod == null)
                return;

            int buildingSlotId = BuildingSystem.GetBuildingSlotWithMostUpgradedBuilding(buildingWod.Id);

            // The tab asset is chosen from the building on the slot, so mining rigs get their own
            // upgrade tab.
            var parameters = new BuildingScreenParameters()
                .Set(buildingSlotId, GetAssetNameForBuildingOnSlot(buildingSlotId), null)
                .SetTimedActionShouldCloseScreen(false);
            EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(buildingSlotId, parameters));
        }

        /// <summary>
        /// Returns the mining rig tab only when the slot holds a building with the mining rig
        /// characteristic. An empty slot, or a building with no data, falls back to the generic
        /// upgrade tab.
        /// </summary>
        private string GetAssetNameForBuildingOnSlot(int buildingSlotId)
        {
            var buildingid = BuildingSystem.GetBuildingId(buildingSlotId);
            var buildingWod = BuildingSystem.GetBuildingWod(buildingid);

            if (buildingWod != null && BuildingSystem.Helper.MiningRigCharacteristicId.Id == buildingWod.CharacteristicId)
            {
                return _miningRigUpgradeTab.AssetName;
            }

            return _buildingUpgradeTab.AssetName;
        }

        /// <summary>
        /// Unlike GoToHighestBuilding, the argument is used directly as the slot id, with no lookup
        /// of the most upgraded building.
        /// </summary>
        private void GoToSpecificBuilding(int baseSlotWodId)
        {
            var parameters = new BuildingScreenParameters()
                .Set(baseSlotWodId, GetAssetNameForBuildingOnSlot(baseSlotWodId), null)
                .SetTimedActionShouldCloseScreen(false);
            EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(baseSlotWodId, parameters));
        }

        private void GoToSpecificBaseSlot(int baseSlotWodId)
        {
            // Unknown slot ids do nothing. For a known slot, the game switches to the player base,
            // focuses the slot and then closes any open screens.
            if (BuildingSystem.BuildingsSlots.ContainsKey(baseSlotWodId))
            {
                EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PLAYER_BASE));
                EventsManager.SendEvent(new FocusCitySlotEvent().BySlotId(baseSlotWodId));
                EventsManager.SendEvent<CloseAllScreens>(null);
            }
        }

        /// <summary>
        /// Same slot selection as GoToHighestBuilding, but the screen parameters carry no tab asset
        /// name.
        /// </summary>
        private void GoToBuildingScreen(int targetWodId)
        {
            IBuildingWod buildingWod = GetOrSelectBuilding(targetWodId);
            Debug.Log("Wod: " + buildingWod);
            
            if (buildingWod == null)
                return;

            var buildingSlotId =BuildingSystem.GetBuildingSlotWithMostUpgradedBuilding(buildingWod.Id);
            Debug.Log("Slot Id: " + buildingSlotId);

            BuildingScreenParameters parameters = new BuildingScreenParameters()
                .Set(buildingSlotId, null, null).SetTimedActionShouldCloseScreen(false);

            EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(buildingSlotId, parameters));
        }

        /// <summary>
        /// Opens the training grounds. The player goes to its unit inventory tab when no unit is
        /// given, no UNIT queue is free, or the unit is locked or blocked. Otherwise the production
        /// screen for that unit opens directly.
        /// </summary>
        private void GoToUnit(int targetWodId)
        {
            var buildingSystem = BuildingSystem;
            var unitsSystem = Systems.Get<UnitsSystem>();

            // Without training grounds, GetOrSelectBuilding has already focused a construction
            // site or empty slot, so there is nothing more to open.
            IBuildingWod buildingWod =
                GetOrSelectBuilding(buildingSystem.Helper.TrainingGroundsCharacteristicId.Id);
            if (buildingWod == null)
                return;

            var taskSystem = TaskSystem;

            // Example: targetWodId 0 opens the inventory tab with no focus. A valid unit id with
            // one free UNIT queue that is neither locked nor blocked skips to the production
            // screen.
            if (targetWodId == 0 || taskSystem.CountAvailableQueuesForType("UNIT") == 0 || unitsSystem.IsLocked(targetWodId) || unitsSystem.IsBlocked(targetWodId))
            {
                int buildingId = buildingSystem.GetBuildingSlotWithMostUpgradedBuilding(buildingWod.Id);

                // The inner parameters carry the unit to highlight inside the inventory tab and
                // are nested into the outer building screen parameters.
                var screenParameters = new BuildingScreenParameters();
                if (targetWodId != 0)
                {
                    screenParameters.SetFocus(targetWodId);
                }

                BuildingScreenParameters parameters = new BuildingScreenParameters()
                    .Set(buildingId, _unitInventoryTab.AssetName, screenParameters);

                EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(buildingId, parameters));
            }
            else
            {
                EventsManager.SendEvent(new OpenUnitProductionScreenEvent().Set(targetWodId));
            }
        }

        /// <summary>
        /// Same decision as GoToUnit, using TRAP queues, the traps system and the trap inventory
        /// tab.
        /// </summary>
        private void GoToTrap(int targetWodId)
        {
            var buildingSystem = BuildingSystem;
            var trapSystem = Systems.Get<TrapsSystem>();

            // The building is looked up by a fixed building id instead of through
            // GetOrSelectBuilding. If it isn't found, the method returns without redirecting the
            // player.
            IBuildingWod buildingWod = buildingSystem.GetBuildingWod(buildingSystem.Helper.FenceLevel1Id.Id);
            if (buildingWod == null)
                return;

            var taskSystem = TaskSystem;

            if (targetWodId == 0 || taskSystem.CountAvailableQueuesForType("TRAP") == 0 || trapSystem.IsLocked(targetWodId) || trapSystem.IsBlocked(targetWodId))
            {
                int buildingId = buildingSystem.GetBuildingSlotWithMostUpgradedBuilding(buildingWod.Id);

                var screenParameters = new BuildingScreenParameters();
                if (targetWodId != 0)
                {
                    screenParameters.SetFocus(targetWodId);
                }

                BuildingScreenParameters parameters = new BuildingScreenParameters()
                    .Set(buildingId, _trapInventoryTab.AssetName, screenParameters);

                EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(buildingId, parameters));
            }
            else
            {
                EventsManager.SendEvent(new OpenTrapProductionScreenEvent().Set(targetWodId));
            }
        }

        /// <summary>
        /// targetWodId may be a characteristic id or a building id; FocusForBuilding resolves
        /// either one.
        /// </summary>
        private void GoToCityEmptySpace(int targetWodId)
        {
            FocusForBuilding(targetWodId);
        }

        /// <summary>
        /// Returns an existing building of the characteristic, or null after redirecting the
        /// player. If a BUILDING task for that characteristic is queued, the camera focuses that
        /// task's slot. Otherwise FocusForBuilding looks for a free slot to build it. Callers must
        /// stop on null, because navigation has already happened.
        /// </summary>
        private IBuildingWod GetOrSelectBuilding(int buildingCharacteristicId)
        {
            IBuildingWod result = BuildingSystem.GetAnyBuildingOfCharacteristic(buildingCharacteristicId);

            if (result == null)
            {
                var tasks = TaskSystem.GetTasksForType("BUILDING");
                var slotId = -1;
                // The loop doesn't break, so with several matching tasks the last one's slot is
                // used.
                for (int i = 0; i < tasks.Count; i++)
                {
                    var buildingTask = tasks[i] as IBuildingTask;
                    if (buildingTask != null && buildingTask.Building.CharacteristicId == buildingCharacteristicId)
                    {
                        slotId = buildingTask.WodSlotId;
                    }
                }

                // -1 means no queued construction matched.
                if (slotId != -1)
                {
                    EventsManager.SendEvent(new FocusCitySlotEvent().BySlotId(slotId));
                    return null;
                }

                FocusForBuilding(buildingCharacteristicId);
            }

            return result;
        }

        /// <summary>
        /// The argument is first tried as a characteristic id. If that fails, it is tried as a
        /// building id and mapped to that building's characteristic. If neither resolves, nothing
        /// happens.
        /// </summary>
        private void FocusForBuilding(int buildingCharacteristicId)
        {
            IBuildingCharacteristicWod buildingWod = BuildingSystem.GetCharacteristicWod_System(buildingCharacteristicId);
            if (buildingWod == null)
            {
                IBuildingWod buildingFromId = BuildingSystem.GetBuildingWod(buildingCharacteristicId);
                if (buildingFromId != null)
                {
                    buildingWod = BuildingSystem.GetCharacteristicWod_System(buildingFromId.CharacteristicId);
                }
            }

            if (buildingWod == null)
                return;

            // The state switches to the player base before focusing a slot available for this
            // characteristic, and screens close last.
            EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PLAYER_BASE));
            EventsManager.SendEvent(new FocusCitySlotEvent().AvailableSlotForBuilding(buildingWod));
            EventsManager.SendEvent<CloseAllScreens>(null);
        }

        /// <summary>
        /// A laboratory must exist, otherwise GetOrSelectBuilding redirects and this returns.
        /// targetWodId is then tried first as a research level id and then as a research tree
        /// characteristic id.
        /// </summary>
        private void GoToResearch(int targetWodId)
        {
            MillenniumBuildingSystem buildingSystem = BuildingSystem;
            ResearchSystem researchSystem = Systems.Get<ResearchSystem>();

            IBuildingWod buildingWod = GetOrSelectBuilding(buildingSystem.Helper.LaboratoryCharacteristicId.Id);
            if (buildingWod == null)
                return;

            // Check if coming from a Research Action Pack
            ResearchWod researchWod = researchSystem.GetResearchLevelsWod(targetWodId);
            if (researchWod != null)
            {
                // Details open for the characteristic the research level targets, not for the
                // level id itself.
                EventsManager.SendEvent(new OpenResearchDetailsScreenEvent().Set(researchWod.TargetCharacteristicWodId));
                return;
            }

            // Check if coming from the big new Research Tree
            UnlockTreeStructureType structureType = researchSystem.GetTreeStructureType(targetWodId);
            // Both the tree description and the characteristic must exist, otherwise nothing
            // opens.
            ResearchTreeDescription treeDescription = researchSystem.GetTreeDescription(structureType);
            if (treeDescription == null)
                return;

            ResearchCharacteristicWod characteristic = researchSystem.GetResearchCharacteristics(targetWodId);
            if (characteristic == null)
                return;

            EventsManager.SendEvent(new OpenResearchDetailsScreenEvent().Set(targetWodId));
        }

        private void GoToAlliance(int section = 0) //alliance section 
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            // Members go straight to the alliance screen. Non-members see the incentivized dialog
            // the first time, and every later time they go to the join tab.
            if (allianceSystem.IsPlayerInAlliance())
            {
                EventsManager.SendEvent(new CloseAllAndOpenScreen().Set(allianceSystem.AllianceHelper.AllianceScreen.AssetName));
            }
            else
            {
                if (!allianceSystem.FirstTimeAllianceScreenOpened)
                {
                   GoToAllianceIncentivized();
                }
                else
                {
                    GoToJoinAllianceScreen();
                }
            }
        }

        private void GoToAllianceIncentivized(int section = 0)
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            // Set before opening, so later non-member requests through GoToAlliance go to the join
            // screen instead of this dialog.
            allianceSystem.FirstTimeAllianceScreenOpened = true;

            IncentivizedAllianceScreenParameters parameters = allianceSystem.AllianceHelper.IncentivizedJoinDialogParameters;
            // Players who were in an alliance before get only the affirmative join action. Others
            // also get a negative action that opens the join reward dialog.
            if (allianceSystem.HasEverBeenInAlliance)
            {
                EventsManager.SendEvent(new OpenScreen().Set(_incentivizedAllianceDialog.AssetName,
                    parameters.Set(GoToJoinAllianceScreen, parameters.AffirmativeButtonKey)));
            }
            else
            {
                EventsManager.SendEvent(new OpenScreen().Set(_incentivizedAllianceDialog.AssetName,
                    parameters.Set(GoToJoinAllianceScreen, parameters.AffirmativeButtonKey)
                        .SetNegativeAction(OpenIncentivizedJoinAllianceRewardDialog, parameters.NegativeButtonKey)));
            }
        }

        /// <summary>
        /// consumableTypeId is cast straight to ConsumableType. Peace shields list every shield
        /// consumable, and timed buffs list only those whose buff targets the stat in _paramHelper.
        /// Any other type opens the screen with empty lists.
        /// </summary>
        private void GoToConsumableUseBoostScreen(int consumableTypeId)
        {
            ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
            List<int> consumables = new List<int>();
            List<int> targetContentWodIds = new List<int>();
            ConsumableType targetType = (ConsumableType)consumableTypeId;

            switch (targetType)
            {
                case ConsumableType.BasePeaceShields:
                	Dictionary<int, ConsumableWod> consumablePeaceShields = consumablesSystem.GetConsumablesOfType(ConsumableType.BasePeaceShields);
                    foreach (ConsumableWod consumableWod in consumablePeaceShields.Values)
                    {
                        consumables.Add(consumableWod.Id);
                        targetContentWodIds.Add(consumableWod.TargetContentWodId);
                    }
                    break;
                case ConsumableType.TimedBuff:
                    Dictionary<int, ConsumableWod> timedBuffs = consumablesSystem.GetConsumablesOfType(ConsumableType.TimedBuff);
                    // A missing parameter means stat 0, and a present one must be a boxed int.
                    int targetStat = _paramHelper != null ? (int)_paramHelper : 0;
                    foreach (ConsumableWod consumableWod in timedBuffs.Values)
                    {
                        int targetTimedBuffId = consumableWod.TargetContentWodId;
                        TimedBuffWod timedBuffWod = consumablesSystem.GetHandler<ConsumableTimeBuffHandler>().GetTimedBuffById(targetTimedBuffId);
                        // Buff ids with no timed buff data are skipped. Example: with stat 5, a
                        // consumable whose buff's primary effect targets stat 5 is kept, and one
                        // targeting stat 3 is dropped.
                        if (timedBuffWod != null && targetStat == timedBuffWod.PrimaryEffect.TargetStatWodId)
                        {
                            targetContentWodIds.Add(targetTimedBuffId);
                            // Consumable ids are kept unique, but their target buff ids are added
                            // once per matching entry.
                            if (!consumables.Contains(consumableWod.Id))
                            {
                                consumables.Add(consumableWod.Id);
                            }
                        }
                    }
                    break;
            }
            var parameters = new Millenium.BoostOverviewScreen.ConsumableUseBoost.ConsumableUseBoostScreenParameters
            {
                Consumables = consumables,
                TargetContentWodIds = targetContentWodIds, 
                BoostScreenType = targetType
            };
            EventsManager.SendEvent(new OpenScreen().Set(_consumableUseBoostScreen.AssetName, parameters));
        }

        private void GoToJoinAllianceScreen()
        {
            // Opens the create-alliance screen on its join tab, taken from the alliance helper.
            EventsManager.SendEvent(new CloseAllAndOpenScreen().Set(_createAllianceScreen.AssetName, new ScreenWithTabsParameters().Set(Systems.Get<AllianceSystem>().AllianceHelper.JoinAllianceTab.AssetName)));
        }

        private void OpenIncentivizedJoinAllianceRewardDialog()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            // Rewards come from the alliance-join one-time reward rule and are shown in the
            // dialog; the negative button just closes it with an empty action.
            var rewards = Systems.Get<OneTimeRewardSystem>().GetRewards(allianceSystem.AllianceHelper.AllianceJoinRewardRule.Id);

            IncentivizedAllianceScreenParameters parameters = allianceSystem.AllianceHelper.IncentivizedJoinScreenRewardParameters;
            EventsManager.SendEvent(new OpenScreen().Set(_incentivizedAllianceRewardDialog.AssetName,
                parameters.Set(rewards).Set(GoToJoinAllianceScreen, parameters.AffirmativeButtonKey)
                    .SetNegativeAction(() => { }, parameters.NegativeButtonKey)));
        }
        
        private void GoToDailyMission(int missionId = 0)
        {
            // Daily missions are requested before the screen opens, so it can receive fresh data.
            EventsManager.SendEvent(new MissionsQueryEvent().Set(Com.Elroria.Millennium.Protobuf.Missions.MissionType.Daily));
            EventsManager.SendEvent(new CloseAllAndOpenScreen().Set(_dailyMissionsScreen.AssetName));
        }

        private void GoToAllianceMission(int missionId = 0)
        {
            // Non-members get the incentivized alliance dialog instead of the mission screen.
            var allianceSystem = Systems.Get<AllianceSystem>();
            if (allianceSystem.IsPlayerInAlliance())
            {
                EventsManager.SendEvent(new MissionsQueryEvent().Set(Com.Elroria.Millennium.Protobuf.Missions.MissionType.Alliance));
                EventsManager.SendEvent(new CloseAllAndOpenScreen().Set(_allianceMissionScreen.AssetName));
            }
            else
            {
                GoToAllianceIncentivized();
            }
        }

        /// <summary>
        /// Crafting targets are treated as building characteristic ids and open that building's
        /// screen.
        /// </summary>
        private void GoToCrafting(int targetWodId)
        {
            GoToBuildingScreen(targetWodId);
        }

        private void GoToWorldMapPosition(int tileIndex)
        {
            var worldMapSystem = Systems.Get<WorldMapSystem>();
            // The tile index is turned into coordinates once and used both for moving the map and
            // for the selection below.
            var coordinates = worldMapSystem.GetCoordinatesByTileIndex(tileIndex);
            
            EventsManager.SendEvent(new CloseAllScreens());
            EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
            EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(coordinates));

            var marchSystem = Systems.Get<MarchSystem>();
            // A march counts only if it is stationed exactly at these coordinates.
            var matchesAtPos =
                marchSystem.GetMarchesThatMatch((march) =>
                    marchSystem.IsMarchStationed(march) && marchSystem.GetMarchPosition(march) == coordinates);

            if (matchesAtPos.Count > 0)
            {
                // If several marches match, the first one returned is selected.
                marchSystem.MarchHelper.SelectMarch(matchesAtPos[0].MarchData.Id);
            }
            else
            {
                var worldMapObject = worldMapSystem.GetWorldMapObjectByWorldMapCoordinates(coordinates);
               
                // With no object on the tile, the tile's own type is used and the click event
                // carries a null object.
                WorldMapObjectType type = worldMapObject != null ? worldMapSystem.GetObjectType(worldMapObject) : worldMapSystem.GetTileTypeAt(coordinates);
                
                EventsManager.SendEvent(new WorldMapObjectClickedEvent().Set(worldMapObject, type, coordinates));
            }
        }

        #region Event Binding

        private void AddListeners()
        {
            // The event listener is added before the table is filled, which is fine because both
            // happen in this one synchronous call during AwakeSystem.
            EventsManager.AddListener<GoToEvent>(OnGoToEvent);

            _eventHandlers[GoToType.GoToUnit] = GoToUnit;
            _eventHandlers[GoToType.GoToTrap] = GoToTrap;
            _eventHandlers[GoToType.GoToCityEmptySpace] = GoToCityEmptySpace;
            _eventHandlers[GoToType.GoToProspecting] = GoToProspecting;
            _eventHandlers[GoToType.GoToVein] = GoToVein;
            _eventHandlers[GoToType.GoToSpaceport] = GoToSpaceport;
            _eventHandlers[GoToType.GoToWorldMap] = GoToWorldMap;
            _eventHandlers[GoToType.GoToMercBase] = GoToMercBase;
            _eventHandlers[GoToType.GoToHighestBuilding] = GoToHighestBuilding;
            _eventHandlers[GoToType.GoToShopSubCategory] = GoToShopSubCategory;
            _eventHandlers[GoToType.GoToResource] = GoToGetResource;
            _eventHandlers[GoToType.GoToResearch] = GoToResearch;
            _eventHandlers[GoToType.GoToBuildingScreen] = GoToBuildingScreen;
            _eventHandlers[GoToType.GoToAllianceScreen] = GoToAlliance;
            _eventHandlers[GoToType.GoToAllianceIncentivizedDialog] = GoToAllianceIncentivized;
            _eventHandlers[GoToType.GoToConsumableUseBoostScreen] = GoToConsumableUseBoostScreen;
            _eventHandlers[GoToType.GoToSpecificBaseSlot] = GoToSpecificBaseSlot;
            _eventHandlers[GoToType.GoToSpecificBuilding] = GoToSpecificBuilding;
            _eventHandlers[GoToType.GoToDailyMission] = GoToDailyMission;
            _eventHandlers[GoToType.GoToAllianceMission] = GoToAllianceMission;
            _eventHandlers[GoToType.GoToCrafting] = GoToCrafting;
            _eventHandlers[GoToType.GoToWorldMapPosition] = GoToWorldMapPosition;
            _eventHandlers[GoToType.GoToUrlLink] = GoToUrlLink;
        }
        
        /// <summary>
        /// linkId is cast straight to UrlLinkType, and the URL for that type is opened outside the
        /// game.
        /// </summary>
        private void GoToUrlLink(int linkId)
        {
            Application.OpenURL(Systems.Get<AccountSystem>().Helper.GetUrlLinkByType((UrlLinkType)linkId));
        }

        /// <summary>
        /// Runs from OnDestroy. Clearing the table after removing the listener means no handler
        /// stays reachable.
        /// </summary>
        private void RemoveListeners()
        {
            EventsManager.RemoveListener<GoToEvent>(OnGoToEvent);
            _eventHandlers.Clear();
        }

        #endregion
    }
}
