/*
 * Keeps the client's view of building slots and answers queries about building levels,
 * characteristics, slots and construction tasks. Once a typed balance asset is downloaded,
 * InitBalanceData builds lookup maps from it: characteristic ids by slot type, each
 * characteristic's level-1 building id, each slot's type, and each characteristic's level ids in
 * level order. A ServerBuildingsUpdatedEvent merges buildings into BuildingsSlots by slot id,
 * passes task changes to the subclass, then broadcasts BuildingsUpdatedEvent. Most queries take a
 * building level id and resolve it through GetBuildingWod and GetCharacteristicWod_System, which
 * the generic subclass implements as lazy caches over the balance arrays.
 */
using System;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
    public abstract class BuildingSystem : MoonshotsMonoBehaviour, ISystem
    {
        /// <summary>
        /// Returned by the lookups for "no building" or "not found", and used as the end-of-chain
        /// value of NextLevelWodId in GetMaximumLevel.
        /// </summary>
        public const int INVALID_WOD_ID = -1;

        /// <summary>
        /// Lazy caches filled by the generic subclass's GetBuildingWod and
        /// GetCharacteristicWod_System; they are never cleared.
        /// </summary>
        protected readonly Dictionary<int, IBuildingCharacteristicWod> BuildingCharacteristics = new Dictionary<int, IBuildingCharacteristicWod>();
        protected readonly Dictionary<int, IBuildingWod> BuildingWods = new Dictionary<int, IBuildingWod>();

        /// <summary>
        /// Filled once by InitBalanceData. Only characteristics that have a level-1 entry appear in
        /// the slot-type and level-1 maps.
        /// </summary>
        protected readonly Dictionary<string, List<int>> BuildingCharactersticIdToSlotTypes = new Dictionary<string, List<int>>();
        protected readonly Dictionary<int, int> BuildingCharactersticIdToBuildingLevel0Id = new Dictionary<int, int>();
        protected readonly Dictionary<int, string> BuildingSlotIdToSlotType = new Dictionary<int, string>();

        /// <summary>
        /// Characteristic id to its building level ids, sorted by ascending Level, e.g. levels 2,
        /// 1, 3 with ids 31, 30, 32 give [30, 31, 32].
        /// </summary>
        protected readonly Dictionary<int, List<int>> BuildingCharactersticIdToBuildingLevelsIds = new Dictionary<int, List<int>>();

        [UnityEngine.SerializeField]
        protected string DefaultBuildingIcon = "building01_visual01_icon";

        /// <summary>
        /// Format arguments are the characteristic's Name and the building's Level, so a Name of
        /// "farm" at level 2 gives "farm_lvl2".
        /// </summary>
        [UnityEngine.SerializeField]
        protected string PrefabFormatName = "{0}_lvl{1}";

        private ITaskSystem _taskSystem;

        /// <summary>
        /// Task type passed to TaskSystem.GetTasksForType by all the under-construction queries.
        /// </summary>
        protected abstract string SystemTaskType { get; }

        /// <summary>
        /// Null until the subclass's config callback assigns it; queries that read it before then
        /// return null or throw.
        /// </summary>
        protected IBuildingBalanceData BalanceData { get; set; }
        /// <summary>
        /// Slot id to the building last reported by the server for that slot; created in
        /// AwakeSystem.
        /// </summary>
        public Dictionary<int, IBuilding> BuildingsSlots { get; protected set; }

        public ITaskSystem TaskSystem
        {
            // Fetched from Systems on first access and cached, so it must not be read before the
            // task system is registered.
            get
            {
                if (_taskSystem == null)
                    _taskSystem = Systems.Get<ITaskSystem>();

                return _taskSystem;
            }
        }


        public virtual void AwakeSystem()
        {
            // Created before the listener is added, so the event handler never sees a null
            // dictionary.
            BuildingsSlots = new Dictionary<int, IBuilding>();

            this.Listeners().Add<ServerBuildingsUpdatedEvent>(OnServerBuildingsUpdatedEvent);
        }


        public virtual void PostAwakeSystem()
        {
        }


        /// <summary>
        /// Must run exactly once after BalanceData is set: the maps are not cleared and
        /// Dictionary.Add throws on a second pass or on duplicate characteristic or slot ids.
        /// </summary>
        protected virtual void InitBalanceData()
        {
            for (int i = 0; i < BalanceData.BuildingCharacteristics.Length; i++)
            {
                IBuildingCharacteristicWod chars = BalanceData.BuildingCharacteristics[i];

                // A characteristic with no level-1 entry is skipped here, so it is never offered
                // by GetAvailableBuildingsForSlotId.
                var buildingLevel0 = Array.Find(BalanceData.BuildingLevels, building => building.CharacteristicId == chars.Id && building.Level == 1);

                if (buildingLevel0 != null)
                {
                    if (!BuildingCharactersticIdToSlotTypes.ContainsKey(chars.SlotType))
                    {
                        BuildingCharactersticIdToSlotTypes.Add(chars.SlotType, new List<int>());
                    }
                    BuildingCharactersticIdToSlotTypes[chars.SlotType].Add(chars.Id);
                    BuildingCharactersticIdToBuildingLevel0Id.Add(chars.Id, buildingLevel0.Id);
                }
            }

            for (int i = 0; i < BalanceData.BuildingSlots.Length; i++)
            {
                BuildingSlotIdToSlotType.Add(BalanceData.BuildingSlots[i].Id, BalanceData.BuildingSlots[i].SlotType);
            }

            // Third pass groups every level by characteristic, then sorts each group by Level
            // before storing only the ids.
            var characteristicsToLevelsIdBinding = new Dictionary<int, List<IBuildingWod>>();

            for (int i = 0; i < BalanceData.BuildingLevels.Length; i++)
            {
                var currentLevel = BalanceData.BuildingLevels[i];

                if (!characteristicsToLevelsIdBinding.ContainsKey(currentLevel.CharacteristicId))
                {
                    characteristicsToLevelsIdBinding.Add(currentLevel.CharacteristicId, new List<IBuildingWod>());
                }

                characteristicsToLevelsIdBinding[currentLevel.CharacteristicId].Add(currentLevel);
            }

            foreach (var characteristicsId in characteristicsToLevelsIdBinding.Keys)
            {
                var unsortedLevels = characteristicsToLevelsIdBinding[characteristicsId];
                // Sorting is needed because BuildingLevels may list levels in any order, while
                // GetLowerLevelIdsForBuilding relies on the stored list being in level order.
                unsortedLevels.Sort(SortByLevel);

                var levelsIdIndex = new List<int>();

                for (int i = 0; i < unsortedLevels.Count; i++)
                {
                    levelsIdIndex.Add(unsortedLevels[i].Id);
                }

                BuildingCharactersticIdToBuildingLevelsIds.Add(characteristicsId, levelsIdIndex);
            }
        }

        private int SortByLevel(IBuildingWod building01, IBuildingWod building02)
        {
            return building01.Level.CompareTo(building02.Level);
        }

        /// <summary>
        /// The slot id must exist in the balance data and its type must have at least one listed
        /// characteristic, otherwise the dictionary indexers throw. The result holds level-1 ids:
        /// unlimited characteristics first, then limited ones the player has fewer of than
        /// MaxQuantity, each group ordered by SortBuildingsByRequirementsAndName.
        /// </summary>
        public virtual List<int> GetAvailableBuildingsForSlotId(int buildingSlotId)
        {
            var slotType = BuildingSlotIdToSlotType[buildingSlotId];
            List<int> buildingsWithMaxQuantityAvailable = new List<int>();
            List<int> buildingsWithRestrictedQuantityAvailable = new List<int>();

            for (int i = 0; i < BuildingCharactersticIdToSlotTypes[slotType].Count; i++)
            {
                var charId = BuildingCharactersticIdToSlotTypes[slotType][i];
                IBuildingCharacteristicWod currentBuildingChar = GetCharacteristicWod_System(charId);
                var firstLevelId = BuildingCharactersticIdToBuildingLevel0Id[charId];
                // A MaxQuantity of -1 means no limit; with a limit of 2 and two placed, the
                // characteristic is left out entirely.
                if (currentBuildingChar.MaxQuantity == -1)
                {
                    buildingsWithMaxQuantityAvailable.Add(firstLevelId);
                }
                else if (GetPlayerBuildingsCountByCharacteristicId(charId) < currentBuildingChar.MaxQuantity)
                {
                    buildingsWithRestrictedQuantityAvailable.Add(firstLevelId);
                }
            }

            List<int> result = new List<int>();

            SortBuildingsByRequirementsAndName(ref result, buildingsWithMaxQuantityAvailable);
            SortBuildingsByRequirementsAndName(ref result, buildingsWithRestrictedQuantityAvailable);

            return result;
        }

        #region Events

        /// <summary>
        /// Buildings are merged before tasks are handled, so the subclass's task handlers see the
        /// updated slots. NoTasksChanged matches no case and does nothing.
        /// </summary>
        private void OnServerBuildingsUpdatedEvent(ServerBuildingsUpdatedEvent eventData)
        {
            bool buildingsWereReceived = eventData.AreBuildingsPresent == ServerBuildingsUpdatedEvent.BuildingPresence.BuildingsWereUpdated;
            if (buildingsWereReceived)
                UpdateServerBuildings(eventData.Buildings);


            switch (eventData.AreTasksPresent)
            {
                case ServerBuildingsUpdatedEvent.TasksPresence.TasksWereRemoved:
                    OnServerTasksRemoved(eventData.RemovedTaskIds, eventData.ReasonToRemove);
                    break;

                case ServerBuildingsUpdatedEvent.TasksPresence.TasksWereUpdated:
                    OnServerTasksUpdated(eventData.UpdatedTasks, eventData.IsListComplete);
                    break;
            }

            // Sent on every server update, even when nothing changed, and it carries the live
            // BuildingsSlots dictionary rather than a copy.
            EventsManager.SendEvent(new BuildingsUpdatedEvent().Set(BuildingsSlots));
        }



        /// <summary>
        /// Merges by slot id: listed slots are overwritten, unlisted slots keep their earlier
        /// entry, and a null list leaves everything as it was.
        /// </summary>
        private void UpdateServerBuildings(IList<IBuilding> buildings)
        {
            if (buildings != null)
            {
                for (int i = 0; i < buildings.Count; i++)
                {
                    IBuilding building = buildings[i];
                    BuildingsSlots[building.SlotId] = building;
                }
            }
        }

        #endregion

        #region Queries

        public IBuilding GetBuilding_System(int slotId)
        {
            IBuilding result;
            // TryGetValue leaves result null when the slot has no entry.
            BuildingsSlots.TryGetValue(slotId, out result);

            return result;
        }

        public int GetBuildingId(int buildingSlotId)
        {
            var buildingSlot = GetBuilding_System(buildingSlotId);
            // Only a missing slot entry yields INVALID_WOD_ID; an entry is returned with whatever
            // BuildingId it holds.
            return buildingSlot != null ? buildingSlot.BuildingId : INVALID_WOD_ID;
        }

        public int GetNextLevelBuildingId(int buildingSlotId)
        {
            IBuildingWod myCurrentBuilding = GetBuildingWod(GetBuildingId(buildingSlotId));
            if (myCurrentBuilding != null)
            {
                return myCurrentBuilding.NextLevelWodId;
            }

            // Returns 0, not INVALID_WOD_ID, when the slot has no resolvable building.
            return 0;

        }

        public virtual int GetConstructionTimeSeconds(int buildingId)
        {
            var currentBuildingWod = GetBuildingWod(buildingId);
            return currentBuildingWod != null ? currentBuildingWod.ConstructionTime : 0;
        }

        public bool SlotHasBuilding(int buildingSlotId)
        {
            return GetBuildingId(buildingSlotId) != INVALID_WOD_ID;
        }

        /// <summary>
        /// Follows NextLevelWodId links until a link is INVALID_WOD_ID or names an unknown id, and
        /// returns the Level reached. For 30 -&gt; 31 -&gt; 32 with 32 ending the chain, the result
        /// is 32's Level; an unknown buildingId gives 0.
        /// </summary>
        public int GetMaximumLevel(int buildingId)
        {
            var currentLevel = GetBuildingWod(buildingId);
            if (currentLevel != null)
            {
                IBuildingWod nextLevelWod;
                do
                {
                    nextLevelWod = GetBuildingWod(currentLevel.NextLevelWodId);
                    if (nextLevelWod != null)
                    {
                        currentLevel = nextLevelWod;
                    }
                    else
                    {
                        break;
                    }
                }
                while (currentLevel.NextLevelWodId != INVALID_WOD_ID);

                return currentLevel.Level;
            }
            return 0;
        }

        public string GetName(int buildingId)
        {
            var building = GetBuildingWod(buildingId);
            if (building != null)
            {
                var charact = GetCharacteristicWod_System(building.CharacteristicId);
                // Returns the characteristic's Names value, which GetLocalizedName uses as a
                // localization key.
                return charact.Names;
            }
            return string.Empty;
        }

        public string GetLocalizedNameByCharacteristicId(int characteristicId)
        {
            var charact = GetCharacteristicWod_System(characteristicId);
            var locSystem = Systems.Get<LocalizationSystem>();
            return locSystem.Text(charact.Names);
        }

        public string GetBaseNameId(int buildingId)
        {
            var building = GetBuildingWod(buildingId);
            if (building != null)
            {
                var charact = GetCharacteristicWod_System(building.CharacteristicId);
                // Returns Name, the same value GetBuildingPrefabName formats into the prefab name.
                return charact.Name;
            }
            return string.Empty;
        }

        public string GetLocalizedName(int buildingId)
        {
            var locSystem = Systems.Get<LocalizationSystem>();
            return locSystem.Text(GetName(buildingId));
        }

        public string GetDescription(int buildingId)
        {
            var building = GetBuildingWod(buildingId);
            if (building != null)
            {
                var charact = GetCharacteristicWod_System(building.CharacteristicId);
                if (charact != null)
                {
                    return charact.Description;
                }
            }
            return string.Empty;
        }

        public string GetLocalizedDescription(int buildingId)
        {
            var desc = GetDescription(buildingId);
            var locSystem = Systems.Get<LocalizationSystem>();
            return locSystem.Text(desc);
        }

        public string GetIcon(int buildingId)
        {
            var building = GetBuildingWod(buildingId);
            if (building != null)
            {
                var charact = GetCharacteristicWod_System(building.CharacteristicId);
                if (charact != null)
                {
                    return charact.IconId;
                }
            }
            // Falls back to DefaultBuildingIcon when either the building or its characteristic is
            // not found.
            return DefaultBuildingIcon;
        }

        public string GetIconByCharacteristicId(int characteristicId)
        {
            var charact = GetCharacteristicWod_System(characteristicId);
            return charact != null ? charact.IconId : DefaultBuildingIcon;
        }

        public string GetSquaredIcon(int buildingId)
        {
            var building = GetBuildingWod(buildingId);
            if(building != null)
            {
                var charact = GetCharacteristicWod_System(building.CharacteristicId);
                if(charact != null)
                {
                    return charact.IconSquaredId;
                }
            }
            return DefaultBuildingIcon;
        }

        public int GetLevel(int buildingId)
        {
            var building = GetBuildingWod(buildingId);
            return building != null ? building.Level : 0;
        }

        /// <summary>
        /// buildingId must resolve to a building, because its Requirements are read without a null
        /// check. An empty requirement list counts as fulfilled.
        /// </summary>
        public bool IsRequirementsFulfilled(int buildingId)
        {
            var building = GetBuildingWod(buildingId);

            RequirementsSystem requirementSystem = Systems.Get<RequirementsSystem>();
            for (int i = 0; i < building.Requirements.Count; i++)
            {
                if (!requirementSystem.GetFulfilled(building.Requirements[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns INVALID_WOD_ID only for an unknown building; for a known building whose
        /// characteristic is not in the level-1 map, TryGetValue sets the out value to 0.
        /// </summary>
        public int GetLevel0BuildingId(int buildingId)
        {
            int result = INVALID_WOD_ID;
            var building = GetBuildingWod(buildingId);
            if (building != null)
            {
                BuildingCharactersticIdToBuildingLevel0Id.TryGetValue(building.CharacteristicId, out result);
            }
            return result;
        }

        /// <summary>
        /// Scans the characteristic's level ids in order and returns the first whose Level matches,
        /// or INVALID_WOD_ID.
        /// </summary>
        public int GetBuildingLevelWodId(int buildingCharacteristicWodId, int buildingLevel)
        {
            var buildingLevelsIds = GetBuildingLevelIdsFromCharacteristic(buildingCharacteristicWodId);
            if (buildingLevelsIds != null)
            {
                for (int i = 0; i < buildingLevelsIds.Count; i++)
                {
                    int buildingLevelId = buildingLevelsIds[i];
                    IBuildingWod building = GetBuildingWod(buildingLevelId);
                    if (building != null && building.Level == buildingLevel)
                    {
                        return building.Id;
                    }
                }
            }

            return INVALID_WOD_ID;
        }

        public List<int> GetBuildingLevelIds(int buildingSlotId)
        {
            if (BuildingsSlots != null && BalanceData != null)
            {
                var building = GetBuildingWod(GetBuildingId(buildingSlotId));
                if(building != null)
                {
                    // Returns the map's own list, so changes made by a caller also change the
                    // stored order.
                    return BuildingCharactersticIdToBuildingLevelsIds[building.CharacteristicId];
                }
            }
            return null;
        }

        public List<int> GetBuildingLevelIdsFromCharacteristic(int characteristicId)
        {
            List<int> result = null;
            // Both checks are null before AwakeSystem or before the config download, so the result
            // is null then.
            if (BuildingsSlots != null && BalanceData != null)
            {
                BuildingCharactersticIdToBuildingLevelsIds.TryGetValue(characteristicId, out result);
            }
            return result;
        }

        public List<IActualRequirementWod> GetBuildingRequirements(int buildingId)
        {
            IBuildingWod building = GetBuildingWod(buildingId);
            // Unknown ids get a new empty list, so callers can iterate without a null check.
            return building != null ? building.Requirements : new List<IActualRequirementWod>();
        }

        public virtual List<IQuantityItemWod> GetBuildingCosts(int buildingId)
        {
            var building = GetBuildingWod(buildingId);
            return building != null ? building.Costs : new List<IQuantityItemWod>();
        }

        /// <summary>
        /// Returns the ids that come before buildingId in its characteristic's sorted list, e.g.
        /// [30, 31, 32] and 32 give [30, 31]. The id must be in that list, since an IndexOf of -1
        /// makes GetRange throw.
        /// </summary>
        public List<int> GetLowerLevelIdsForBuilding(int buildingId)
        {
            IBuildingWod building = GetBuildingWod(buildingId);
            var buildingLevelsIds = BuildingCharactersticIdToBuildingLevelsIds[building.CharacteristicId];

            return buildingLevelsIds.GetRange(0, buildingLevelsIds.IndexOf(buildingId));
        }

        public string GetBuildingPrefabName(int buildingSlotId)
        {
            return GetBuildingPrefabName(GetBuildingWod(GetBuildingId(buildingSlotId)));
        }

        public string GetBuildingPrefabName(IBuildingWod buildingWod)
        {
            var charact = GetCharacteristicWod_System(buildingWod.CharacteristicId);
            return string.Format(PrefabFormatName, charact.Name, buildingWod.Level);
        }

        public int GetBuildingSlotWithMostUpgradedBuilding(int buildingLevelWodId)
        {
            return GetBuildingSlotWithComparator(buildingLevelWodId, (previousLevel, newLevel) => newLevel > previousLevel);
        }

        public int GetBuildingSlotWithLeastUpgradedBuilding(int buildingLevelWodId)
        {
            return GetBuildingSlotWithComparator(buildingLevelWodId, (previousLevel, newLevel) => newLevel < previousLevel);
        }

        /// <summary>
        /// Walks the slots in BalanceData order, keeps those holding a building of the same
        /// characteristic (matched through its level-1 id), and replaces the pick when the comparer
        /// prefers the new level. With slot levels A 2, B 4, C 3, "most" takes A (first match),
        /// then B (4 &gt; 2), keeps B (3 &gt; 4 is false). Ties keep the earlier slot; with no
        /// match the result is INVALID_WOD_ID.
        /// </summary>
        private int GetBuildingSlotWithComparator(int buildingLevelWodId, Func<int, int, bool> buildingLevelComparer)
        {
            int slotWithMostOrLeastUpgradedBuilding = INVALID_WOD_ID;
            // INVALID_WOD_ID marks "no slot picked yet", so the first matching slot is taken
            // without using the comparer.
            int buildingSlotUpgradeLevel = INVALID_WOD_ID;
            int level0BuildingId = GetLevel0BuildingId(buildingLevelWodId);
            for (int i = 0; i < BalanceData.BuildingSlots.Length; i++)
            {
                var buildingSlot = BalanceData.BuildingSlots[i];
                var buildingInSlotId = GetBuildingId(buildingSlot.Id);
                if (buildingInSlotId != INVALID_WOD_ID)
                {
                    if (GetLevel0BuildingId(buildingInSlotId) == level0BuildingId)
                    {
                        if (buildingSlotUpgradeLevel == INVALID_WOD_ID || buildingLevelComparer.Invoke(buildingSlotUpgradeLevel, GetLevel(buildingInSlotId)))
                        {
                            slotWithMostOrLeastUpgradedBuilding = buildingSlot.Id;
                            buildingSlotUpgradeLevel = GetLevel(buildingInSlotId);
                        }
                    }
                }
            }
            return slotWithMostOrLeastUpgradedBuilding;
        }

        public bool HasBuildingOfCharacteristic(int buildingCharacteristicWodId)
        {
            return CountAllBuildingsOfCharacteristic(buildingCharacteristicWodId) > 0;
        }

        public IBuildingWod GetAnyBuildingOfCharacteristic(int buildingCharacteristicWodId)
        { 
            foreach (var building in BuildingsSlots.Values)
            {
                var buildingId = building.BuildingId;
                // Ids of 0 or below are treated as empty slots and skipped.
                if (buildingId > 0)
                {
                    var buildingWod = GetBuildingWod(buildingId);
                    if (buildingWod != null)
                    {
                        if (buildingWod.CharacteristicId == buildingCharacteristicWodId)
                        {
                            return buildingWod;
                        }
                    }
                }
            }

            return null;
        }

        public List<IBuildingWod> GetAllBuildingsOfCharacteristic(int buildingCharacteristicWodId)
        {
            List<IBuildingWod> result = new List<IBuildingWod>();
            foreach (var building in BuildingsSlots.Values)
            {
                var buildingWod = building.BuildingId > 0 ? GetBuildingWod(building.BuildingId) : null;
                if (buildingWod != null && buildingWod.CharacteristicId == buildingCharacteristicWodId)
                {
                    result.Add(buildingWod);
                }
            }

            return result;
        }

        public int CountAllBuildingsOfCharacteristic(int buildingCharacteristicWodId)
        {
            int result = 0;
            foreach (var building in BuildingsSlots.Values)
            {
                var buildingId = building.BuildingId;
                if (buildingId > 0)
                {
                    var buildingWod = GetBuildingWod(buildingId);
                    if (buildingWod != null)
                    {
                        if (buildingWod.CharacteristicId == buildingCharacteristicWodId)
                        {
                            result++;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sorts items in place by ordinal comparison of GetName, then appends those with fulfilled
        /// requirements followed by the rest, each part keeping the name order. Sorted [A, B, C]
        /// with B unfulfilled appends A, C, B.
        /// </summary>
        protected void SortBuildingsByRequirementsAndName(ref List<int> result, List<int> items)
        {
            items.Sort((int x, int y) =>
            {
                return string.Compare(GetName(x), GetName(y), StringComparison.Ordinal);
            });

            var itemsWithNotFulfilledRequirements = new List<int>();

            for (int i = 0; i < items.Count; i++)
            {
                if (IsRequirementsFulfilled(items[i]))
                {
                    result.Add(items[i]);
                }
                else
                {
                    itemsWithNotFulfilledRequirements.Add(items[i]);
                }
            }

            result.AddRange(itemsWithNotFulfilledRequirements);
        }

        /// <summary>
        /// Uses IsEmpty rather than BuildingId &gt; 0 to skip slots, and every non-empty slot's
        /// BuildingId must resolve, because its CharacteristicId is read without a null check.
        /// </summary>
        protected int GetPlayerBuildingsCountByCharacteristicId(long characteristicId)
        {
            int result = 0;
            foreach (var kvp in BuildingsSlots)
            {
                IBuilding building = kvp.Value;
                if (!building.IsEmpty)
                {
                    IBuildingWod buildingBalance = GetBuildingWod(building.BuildingId);
                    result += (buildingBalance.CharacteristicId == characteristicId) ? 1 : 0;
                }
            }

            return result;
        }

        /// <summary>
        /// True when any task of SystemTaskType that is an IBuildingTask targets this slot.
        /// </summary>
        public bool IsBuildingUnderConstruction(int buildingSlotId)
        {
            var buildings = TaskSystem.GetTasksForType(SystemTaskType);
            for (int i = 0; i < buildings.Count; i++)
            {
                var building = buildings[i] as IBuildingTask;
                if (building != null && building.WodSlotId == buildingSlotId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like IsBuildingUnderConstruction, but also requires that the building now in the slot is
        /// at Level 1.
        /// </summary>
        public bool IsBuildingUnderFirstConstruction(int buildingSlotId)
        {
            var buildings = TaskSystem.GetTasksForType(SystemTaskType);
            for (int i = 0; i < buildings.Count; i++)
            {
                var building = buildings[i] as IBuildingTask;
                if (building != null && building.WodSlotId == buildingSlotId)
                {
                    var level = GetLevel(GetBuildingId(buildingSlotId));
                    if (level == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Matches on the task's WodItemId without casting, so tasks of this type that are not
        /// IBuildingTask are checked too.
        /// </summary>
        public bool IsBuildingUnderConstructionByBuildingId(int buildingId)
        {
            var buildings = TaskSystem.GetTasksForType(SystemTaskType);
            for (int i = 0; i < buildings.Count; i++)
            {
                var building = buildings[i];
                if (building.WodItemId == buildingId)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsBuildingUnderConstructionByCharacteristicId(int characteristicId)
        {
            var buildings = TaskSystem.GetTasksForType(SystemTaskType);
            for (int i = 0; i < buildings.Count; i++)
            {
                var building = buildings[i] as IBuildingTask;
                if (building != null)
                {
                    if (building.Building.CharacteristicId == characteristicId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the level whose NextLevelWodId points at the slot's building. When none does, as
        /// with a first level, the current id is returned. The slot must hold a resolvable
        /// building.
        /// </summary>
        public int GetPreviousLevelBuildingId(int buildingSlotId)
        {
            int buildingId = GetBuildingId(buildingSlotId);

            var currentBuilding = GetBuildingWod(buildingId);
            var previousLevelBuilding = Array.Find(BalanceData.BuildingLevels, building => building.NextLevelWodId == currentBuilding.Id);

            return previousLevelBuilding != null ? previousLevelBuilding.Id : currentBuilding.Id;
        }

        /// <summary>
        /// The order follows the dictionary's enumeration, and slotType must not be null because
        /// Equals is called on it.
        /// </summary>
        public IList<int> GetAllSlotIdsForType(string slotType)
        {
            List<int> result = new List<int>();

            foreach (KeyValuePair<int, string> kvp in BuildingSlotIdToSlotType)
            {
                if (slotType.Equals(kvp.Value))
                {
                    result.Add(kvp.Key);
                }
            }

            return result;
        }

        #endregion

        #region Abstract Queries

        public abstract IBuildingWod GetBuildingWod(int buildingId);
        public abstract IBuildingCharacteristicWod GetCharacteristicWod_System(int characteristicId);
        public abstract bool CanDeconstructBuilding(int buildingSlotId);
        public abstract bool IsBuildingDestroyable(int wodId);
        public abstract double GetInstantPrice(int buildingId);
        public abstract IActiveBuff GetActiveBuffByBuildingSlotId(int buildingSlotId);
        #endregion

        #region Task Events
        /// <summary>
        /// Invoked when new tasks are received from the server
        /// This is where you should create the corresponding ITask objects and populate TaskSystem with them
        /// </summary>
        /// <param name="tasksReceived">Tasks received from the server</param>
        /// <param name="isListComplete">True if the list is complete (it means the changes were detected internally on the server). False if partial </param>
        protected abstract void OnServerTasksUpdated(IList<IBuildingTask> tasksReceived, bool isListComplete);

        /// <summary>
        /// Invoked when tasks are terminated by the server
        /// This is where you should populate TaskSystem with the remaining tasks
        /// </summary>
        /// <param name="removedTaskIds">Tasks ids for the tasks which were terminated</param>
        /// <param name="removalReason">Indicates if the tasks were terminated on success or failure</param>
        protected abstract void OnServerTasksRemoved(IList<long> removedTaskIds, ServerBuildingsUpdatedEvent.TaskTerminationReason removalReason);

        #endregion

        #region Abstract BI Events

        public abstract List<IQuantityItemWod> GetBuildingRewards(int buildingId);

        #endregion

    }


    /// <summary>
    /// Binds the lookups to a typed building data asset and builds the maps once the balancing
    /// has been downloaded.
    /// </summary>
    public abstract class BuildingSystem<T> : BuildingSystem where T : UnityEngine.ScriptableObject, IBuildingBalanceData
    {
        /// <summary>
        /// Serialized asset that becomes BalanceData only once the balancing download callback
        /// runs.
        /// </summary>
        [UnityEngine.SerializeField]
        private T _config;

        /// <summary>
        /// Stays null until OnConfigDownloaded.
        /// </summary>
        public T Config { get; private set; }

        public override void AwakeSystem()
        {
            base.AwakeSystem();
            // base.AwakeSystem runs first so BuildingsSlots exists before any config callback can
            // fire.
            Systems.Get<BalancingSystem>().AddOnConfigDownloadedCallback(() => OnConfigDownloaded(_config));
        }


        private void OnConfigDownloaded(T config)
        {
            Config = config;
            // BalanceData must be assigned before InitBalanceData, which reads it.
            BalanceData = Config;
            InitBalanceData();
        }


        /// <summary>
        /// On a cache miss it scans BuildingLevels linearly. Only found entries are cached, so an
        /// unknown id is scanned again on every call.
        /// </summary>
        public override IBuildingWod GetBuildingWod(int buildingId)
        {
            IBuildingWod result;
            if (BuildingWods.TryGetValue(buildingId, out result))
            {
                return result;
            }
            else
            {
                result = Array.Find(BalanceData.BuildingLevels, item => item.Id == buildingId);
                if (result != null)
                {
                    BuildingWods.Add(buildingId, result);
                }
            }
            return result;
        }

        public override IBuildingCharacteristicWod GetCharacteristicWod_System(int characteristicId)
        {
            IBuildingCharacteristicWod result;
            if (BuildingCharacteristics.TryGetValue(characteristicId, out result))
            {
                return result;
            }
            else
            {
                result = Array.Find(BalanceData.BuildingCharacteristics, item => item.Id == characteristicId);
                // Unlike GetBuildingWod, a null result from Array.Find is cached too, so later
                // lookups of a missing id return null without scanning.
                BuildingCharacteristics.Add(characteristicId, result);
            }

            return result;
        }
    }
}
