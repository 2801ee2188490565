/*
 * Checks and watches requirements of the form "own at least N buildings that are at the target
 * level or have it among their lower levels", and supplies the text, icon and navigation button
 * for them. Initialize must run first: it stores the building metadata and fetches the task,
 * building and localization systems that the other members use. IsFulfilled counts matching
 * building slots. The first registered watcher subscribes to buildings updates, and each update
 * recomputes every watcher against the event's buildings, firing a callback only when its state
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millennium;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.RequirementSystem.MonitorInfo;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.UI;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Shared.Async;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.RequirementSystem.RequirementHelpers
{
    public class HaveBuildingRequirementHelper : IRequirementSystemHelper<BuildingsMetadata>, IHasRequirementButtonType
    {
        private MillenniumTaskSystem _taskSystem;
        private MillenniumBuildingSystem _buildingSystem;
        private LocalizationSystem _localizationSystem;
        /// <summary>
        /// One entry per MonitorRequirement call; identical registrations are kept as separate
        /// entries and are removed together by the RemoveAll calls below.
        /// </summary>
        List<RequirementMonitorInfo> _monitorsList = new List<RequirementMonitorInfo>();

        public BuildingsMetadata Config { get; set; }

        /// <summary>
        /// Returns this so InitHelpers can create and register the helper in a single expression.
        /// </summary>
        public IRequirementSystemHelper Initialize(BuildingsMetadata config)
        {
            Config = config;
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
            _buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            _localizationSystem = Systems.Get<LocalizationSystem>();
            return this;
        }

        /// <summary>
        /// Looks up the display name of the level's characteristic and formats it through the
        /// affixes name format and localization. It then fills the level-requirements text with
        /// that name and the target level.
        /// </summary>
        string GetBuildingDescription(BuildingWod target)
        {
            var name = GameConfig.GetItem(Config.BuildingCharacteristics, target.CharacteristicId).Name;
            var body = _buildingSystem.Helper.BuildingLevelRequirementsLoKey.Text(_localizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(name)), target.Level);
            return body;
        }

        /// <summary>
        /// quantity is not used; only the building level is described.
        /// </summary>
        public string GetDescription(int targetId, int quantity)
        {
            return GetBuildingDescription(GameConfig.GetItem(Config.BuildingLevels, targetId));
        }

        /// <summary>
        /// Returns an empty string when targetId matches no building level. Otherwise it wraps the
        /// plain description in a rich-text color tag, choosing the met or unmet color by
        /// IsFulfilled.
        /// </summary>
        public string GetColorizedDescription(int targetId, int quantity, ColorReference metColorReference, ColorReference unmetColorReference)
        {
            var target = GameConfig.GetItem(Config.BuildingLevels, targetId);
            if (target != null)
            {
                var color = IsFulfilled(targetId, quantity) ? metColorReference : unmetColorReference;
                return string.Format("<color={0}>{1}</color>", color.Value.ToRgbHex(), GetDescription(targetId, quantity));
            }

            return string.Empty;
        }

        /// <summary>
        /// Takes the squared icon id from the level's characteristic, and falls back to the literal
        /// "Unknown" when either lookup returns null.
        /// </summary>
        public string GetIcon(int targetId)
        {
            BuildingWod item = GameConfig.GetItem(Config.BuildingLevels, targetId);
            if (item != null)
            {
                var characteristic = GameConfig.GetItem(Config.BuildingCharacteristics, item.CharacteristicId);
                if (characteristic != null)
                {
                    return characteristic.IconSquaredId;
                }
            }

            return "Unknown";
        }

        /// <summary>
        /// The initial state is computed now, so a later update fires the callback only if the
        /// result has actually changed. The listener is added only when the list goes from empty to
        /// one entry.
        /// </summary>
        public void MonitorRequirement(long targetId, int quantity, Action<bool> changedCallback)
        {
            _monitorsList.Add(new RequirementMonitorInfo(targetId, quantity, changedCallback, IsFulfilled(targetId, quantity)));

            if (_monitorsList.Count == 1)
            {
                EventsManager.AddListener<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent);
            }
        }

        /// <summary>
        /// Removes matching entries but, unlike StopMonitoringRequirement, leaves the
        /// BuildingsUpdatedEvent listener registered even when the list becomes empty.
        /// </summary>
        public void UnMonitorRequirement(long targetId, int quantity, Action<bool> changedCallback)
        {
            _monitorsList.RemoveAll(monitor => monitor.TargetId == targetId &&
                                                                        monitor.Quantity == quantity &&
                                                                        monitor.ChangedCallback == changedCallback);
        }

        public void StopMonitoringRequirement(long targetId, int quantity, Action<bool> changedCallback)
        {
            _monitorsList.RemoveAll(monitor => monitor.TargetId == targetId &&
                                                                        monitor.Quantity == quantity &&
                                                                        monitor.ChangedCallback == changedCallback);

            if (_monitorsList.Count == 0)
            {
                EventsManager.RemoveListener<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent);
            }
        }

        /// <summary>
        /// Evaluates each watcher against the buildings carried by the event rather than the
        /// building system's current slots.
        /// </summary>
        void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData)
        {
            for (var i = 0; i < _monitorsList.Count; i++)
            {
                var monitor = _monitorsList[i];
                UpdateMonitor(monitor, IsFulfilledInternal(monitor.TargetId, monitor.Quantity, eventData.Buildings));
            }
        }

        public bool IsFulfilled(long targetId, int quantity)
        {
            return IsFulfilledInternal(targetId, quantity, _buildingSystem.BuildingsSlots);
        }

        /// <summary>
        /// Counts non-empty slots that satisfy the target. A slot holding exactly targetId counts
        /// unless a "BUILDING" task has that id as its WodItemId. A slot holding another building
        /// counts if targetId is among that building's lower level ids. Example: targetId 5 and
        /// requiredQuantity 2, with one slot at 5 and no matching task plus one slot at 7 whose
        /// lower levels include 5, gives a count of 2, so true. If a task references 5, the count
        /// is 1 and the result is false.
        /// </summary>
        bool IsFulfilledInternal(long targetId, int requiredQuantity, Dictionary<int, IBuilding> buildings)
        {
            var buildingsQuantity = 0;
            var buildingTasks = _taskSystem.GetTasksForType("BUILDING");
            foreach (var building in buildings.Values)
            {
                if (!building.IsEmpty)
                {
                    if (building.BuildingId == targetId)
                    {
                        if (!TasksContainsBuilding(building.BuildingId, buildingTasks))
                        {
                            buildingsQuantity++;
                        }
                    }
                    else
                    {
                        List<int> lowerLevelIds = _buildingSystem.GetLowerLevelIdsForBuilding(building.BuildingId);
                        buildingsQuantity += lowerLevelIds.Contains((int)targetId) ? 1 : 0;
                    }
                }
            }

            // A requiredQuantity of zero or less is met even with no buildings.
            return buildingsQuantity >= requiredQuantity;
        }

        bool TasksContainsBuilding(int buildingLevelWodId, IList<ITask> buildingTasks)
        {
            for (int j = 0; j < buildingTasks.Count; j++)
            {
                var buildingTask = buildingTasks[j];
                if (buildingTask.WodItemId == buildingLevelWodId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fires the callback only when the new state differs from the stored one, then stores the
        /// new state.
        /// </summary>
        void UpdateMonitor(RequirementMonitorInfo monitor, bool fulfilled)
        {
            if (monitor.Fulfilled != fulfilled)
            {
                monitor.ChangedCallback(fulfilled);
                monitor.Fulfilled = fulfilled;
            }
        }

        public bool GetButtonVisible(long targetId, int quantity)
        {
            var fulfilled = IsFulfilled(targetId, quantity);
            return !fulfilled;
        }

        /// <summary>
        /// Looks the level up through BuildingSystem. If the level exists, the action goes to the
        /// highest building of its characteristic when one is placed, or to an empty city space
        /// otherwise. An unknown level yields an action that does nothing. The characteristic and
        /// the choice of destination are fixed when the action is created, not when it runs.
        /// </summary>
        public Action GetButtonAction(int targetId, int quantity)
        {
            var buildingSystem = Systems.Get<BuildingSystem>();
            var buildingWod = buildingSystem.GetBuildingWod(targetId);
            if (buildingWod != null)
            {
                int characteristic = buildingWod.CharacteristicId;
                if(BuildingExistsInBase(targetId))
                {
                    return () =>{ EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToHighestBuilding, characteristic)); };
                }
                else
                {
                    return () => { EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToCityEmptySpace, characteristic)); };
                }
            }
            else
            {
                return () => {};
            }
        }
        
        /// <summary>
        /// Goto when a slot already holds this building, Build otherwise; quantity is ignored.
        /// </summary>
        public RequirementButtonType GetButtonType(long targetId, int quantity)
        {
            return BuildingExistsInBase((int)targetId) ? RequirementButtonType.Goto : RequirementButtonType.Build;
        }

        /// <summary>
        /// A result of -1 from GetBuildingSlotWithMostUpgradedBuilding means no slot holds the
        /// building.
        /// </summary>
        bool BuildingExistsInBase(int targetId)
        {
            var availableSlot = _buildingSystem.GetBuildingSlotWithMostUpgradedBuilding(targetId);
            return availableSlot != -1;
        }
    }
}
