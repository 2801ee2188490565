/*
 * Keeps the client's view of research: at awake it indexes the research characteristics and levels
 * from serialized metadata, groups levels under their characteristic, marks every characteristic
 * as unowned and builds one tree description per research tree. Server events then write owned
 * levels into _ownedResearch and pass research task changes to the task system, with notifications
 * built by ResearchTaskTerminationNotificationBuilder. Public queries read those tables to answer
 * ownership, next-level, lock, line-state, time and cost questions. The helper must register
 * through SetHelper before notification ids or the tree screen are used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Research;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.RequirementSystem;
using ElroRia.Millenium.Research.Data;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.Research.UI.Screens;
using ElroRia.Millenium.SkillTree;
using ElroRia.Millenium.UnlockTree.Data;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Notifications;
using ResearchProto = Com.Elroria.Millennium.Protobuf.Research.Research;

namespace ElroRia.Millenium.Research 
{
    public class ResearchSystem : MoonshotsMonoBehaviour, ISystem 
    {
        /// <summary>
        /// Returned by the level lookups when no level applies, for example for an unknown
        /// characteristic id; IsNextLevelRequirementLocked treats it as nothing to check.
        /// </summary>
        public const int INVALID_RESEARCH_WOD_ID = 0;

        /// <summary>
        /// Stat whose value GetResearchCosts multiplies into every cost quantity.
        /// </summary>
        [SerializeField, NotNull] private WodIdAsset _researchCostReductionStatId;

        /// <summary>
        /// One description per research tree, keyed by tree type; filled once in SetupData, where
        /// Add would throw if a tree type were added twice.
        /// </summary>
        private readonly Dictionary<UnlockTreeStructureType, ResearchTreeDescription> _researchTrees = new Dictionary<UnlockTreeStructureType, ResearchTreeDescription>();
        /// <summary>
        /// Level wods keyed by level id, across all five trees.
        /// </summary>
        private readonly Dictionary<int, ResearchWod> _allResearchesLevelsWods = new Dictionary<int, ResearchWod>();
        /// <summary>
        /// Characteristic wods keyed by characteristic id, across all five trees; the keys of this
        /// table are the ids CleanOwnedResearches resets.
        /// </summary>
        private readonly Dictionary<int, ResearchCharacteristicWod> _allResearchesCharacteristicsWods = new Dictionary<int, ResearchCharacteristicWod>();
        /// <summary>
        /// Levels of each characteristic in metadata order; an entry exists only for
        /// characteristics registered by SetupCharacteristics.
        /// </summary>
        private readonly Dictionary<int, List<ResearchWod>> _levelsByCharacteristicId = new Dictionary<int, List<ResearchWod>>();
        /// <summary>
        /// Characteristic id to owned level wod id, where -1 means nothing owned; after SetupData
        /// every known characteristic has an entry, so the indexer reads below find it.
        /// </summary>
        private readonly Dictionary<int, int> _ownedResearch = new Dictionary<int, int>();

        [SerializeField, NotNull] private ResearchMetadata _researchMetadata;

        /// <summary>
        /// The task object containing all needed info on the current upgrade corresponding to current level.
        /// Null when there is no current upgrade.
        /// </summary>
        [Obsolete("Do not access this research, ever")] private ResearchTask _currentResearchTask;

        /// <summary>
        /// The state of all researches.
        /// </summary>
        private IList<ResearchProto> _researches;

        /// <summary>
        /// Assigned through SetHelper from ResearchSystemHelper.Start and null until then, so
        /// notification ids and OpenResearchTreeScreen need the helper registered first.
        /// </summary>
        public ResearchSystemHelper ResearchHelper { get; private set; }

        private ITaskTerminationNotificationBuilder _taskTerminationNotificationBuilder;

        /// <summary>
        /// Created on first access, which needs ILocalizationSystem to be available by then.
        /// </summary>
        private ITaskTerminationNotificationBuilder TaskTerminationNotificationBuilder
        {
            get
            {
                if (_taskTerminationNotificationBuilder == null)
                {
                    _taskTerminationNotificationBuilder =
                        new ResearchTaskTerminationNotificationBuilder(this, Systems.Get<ILocalizationSystem>());
                }

                return _taskTerminationNotificationBuilder;
            }
        }

        private Func<ITask, int> _completedTaskNotificationIdProvider;

        /// <summary>
        /// Ignores the task and returns the completed-research notification id; ResearchHelper is
        /// read when the lambda runs, not when it is created.
        /// </summary>
        private Func<ITask, int> CompletedTaskNotificationIdProvider
        {
            get
            {
                if (_completedTaskNotificationIdProvider == null)
                {
                    _completedTaskNotificationIdProvider = task => ResearchHelper.NotificationResearchCompleted.Id;
                }

                return _completedTaskNotificationIdProvider;
            }
        }

        #region ISystem methods

        /// <summary>
        /// Indexes the metadata before registering listeners, so server events find the lookup
        /// tables already filled.
        /// </summary>
        public void AwakeSystem() {
            SetupData();
            this.Listeners()
                .Add<ConnectionLostEvent>(OnConnectionLostEvent)
                .Add<ServerResearchUpdatedEvent>(OnServerResearchUpdatedEvent)
                .Add<ServerResearchTasksUpdatedEvent>(OnServerResearchTasksUpdatedEvent)
                .Add<ServerResearchTasksRemovedEvent>(OnServerResearchTasksRemovedEvent);
        }

        public void PostAwakeSystem() {
        }

        #endregion

        /// <summary>
        /// Characteristics must be set up before levels, because SetupLevels only groups a level
        /// under a characteristic that already has a list. CleanOwnedResearches runs after both so
        /// every characteristic starts at -1.
        /// </summary>
        private void SetupData() {
            //Initialize all characteristics
            SetupCharacteristics(_researchMetadata.ResearchMilitaryCharacteristics, _allResearchesCharacteristicsWods);
            SetupCharacteristics(_researchMetadata.ResearchTrapsCharacteristics, _allResearchesCharacteristicsWods);
            SetupCharacteristics(_researchMetadata.ResearchEconomyCharacteristics, _allResearchesCharacteristicsWods);
            SetupCharacteristics(_researchMetadata.ResearchProspectCharacteristics, _allResearchesCharacteristicsWods);
            SetupCharacteristics(_researchMetadata.ResearchCraftingCharacteristics, _allResearchesCharacteristicsWods);

            //Initialize all levels
            SetupLevels(_researchMetadata.ResearchMilitaryLevels, _allResearchesLevelsWods);
            SetupLevels(_researchMetadata.ResearchTrapsLevels, _allResearchesLevelsWods);
            SetupLevels(_researchMetadata.ResearchEconomyLevels, _allResearchesLevelsWods);
            SetupLevels(_researchMetadata.ResearchProspectLevels, _allResearchesLevelsWods);
            SetupLevels(_researchMetadata.ResearchCraftingLevels, _allResearchesLevelsWods);
            CleanOwnedResearches();

            // Each tree keeps its own level and characteristic lists, which GetTreeStructureType
            // searches by wod id.
            _researchTrees.Add(UnlockTreeStructureType.militarytreeresearch, new ResearchTreeDescription(UnlockTreeStructureType.militarytreeresearch.ToString()
                , _researchMetadata.ResearchMilitaryLevels, _researchMetadata.ResearchMilitaryCharacteristics));
            _researchTrees.Add(UnlockTreeStructureType.trapstreeresearch, new ResearchTreeDescription(UnlockTreeStructureType.trapstreeresearch.ToString()
                , _researchMetadata.ResearchTrapsLevels, _researchMetadata.ResearchTrapsCharacteristics));
            _researchTrees.Add(UnlockTreeStructureType.economytreeresearch, new ResearchTreeDescription(UnlockTreeStructureType.economytreeresearch.ToString()
                , _researchMetadata.ResearchEconomyLevels, _researchMetadata.ResearchEconomyCharacteristics));
            _researchTrees.Add(UnlockTreeStructureType.prospectingtreeresearch, new ResearchTreeDescription(UnlockTreeStructureType.prospectingtreeresearch.ToString()
                , _researchMetadata.ResearchProspectLevels, _researchMetadata.ResearchProspectCharacteristics));
            _researchTrees.Add(UnlockTreeStructureType.craftingresearch, new ResearchTreeDescription(UnlockTreeStructureType.craftingresearch.ToString(),
                                                                                _researchMetadata.ResearchCraftingLevels,
                                                                                _researchMetadata.ResearchCraftingCharacteristics));
        }

        #region event handling

        /// <summary>
        /// Resets every characteristic to unowned, so no level counts as owned until research
        /// arrives again; _researches itself is left as it was.
        /// </summary>
        private void OnConnectionLostEvent(ConnectionLostEvent eventData) {
            CleanOwnedResearches();
        }

        /// <summary>
        /// Merges one research proto: an existing entry for the same characteristic gets its level
        /// updated in place, otherwise the proto is appended, and _ownedResearch is updated either
        /// way. A null proto is ignored and the list is created on first use.
        /// </summary>
        private void AddOrUpdateResearch(ResearchProto research) {
            if (null == research) {
                return;
            }

            if (null == _researches) {
                _researches = new List<ResearchProto>();
            }

            ResearchProto foundResearch = null;
            // Linear search by characteristic id; this path keeps at most one entry per
            // characteristic.
            for (int i = 0; i < _researches.Count; i++) {
                ResearchProto res = _researches[i];
                if (res.CharacteristicWodId == research.CharacteristicWodId) {
                    foundResearch = res;
                    break;
                }
            }

            if (null != foundResearch) {
                foundResearch.LevelWodId = research.LevelWodId;
            }
            else {
                _researches.Add(research);
            }

            // Mirrors the level into the lookup that every ownership query reads.
            _ownedResearch[research.CharacteristicWodId] = research.LevelWodId;
        }

        /// <summary>
        /// Writes -1 for each known characteristic; entries for ids not in the metadata are left
        /// untouched.
        /// </summary>
        private void CleanOwnedResearches() {
            foreach (KeyValuePair<int, ResearchCharacteristicWod> kvp in _allResearchesCharacteristicsWods) {
                _ownedResearch[kvp.Key] = -1;
            }
        }

        /// <summary>
        /// Indexes levels by id, where a later level with the same id overwrites an earlier one,
        /// and appends each level to its characteristic's list; levels whose characteristic is
        /// unknown are indexed but not grouped.
        /// </summary>
        private void SetupLevels(IList<ResearchWod> list, IDictionary<int, ResearchWod> toAdd) {
            for (int i = 0; i < list.Count; i++) {
                ResearchWod wod = list[i];
                toAdd[wod.Id] = wod;
                if (_levelsByCharacteristicId.ContainsKey(wod.TargetCharacteristicWodId)) {
                    _levelsByCharacteristicId[wod.TargetCharacteristicWodId].Add(wod);
                }
            }
        }

        /// <summary>
        /// Indexes characteristics by id and gives each an empty level list; Add throws
        /// ArgumentException if the same characteristic id appears twice across the trees.
        /// </summary>
        private void SetupCharacteristics(IList<ResearchCharacteristicWod> list, IDictionary<int, ResearchCharacteristicWod> toAdd) {
            for (int i = 0; i < list.Count; i++) {
                ResearchCharacteristicWod wod = list[i];
                toAdd[wod.Id] = wod;
                _levelsByCharacteristicId.Add(wod.Id, new List<ResearchWod>());
            }
        }

        #endregion

        /// <summary>
        /// Ownership is a numeric comparison of wod ids, so it holds only if a characteristic's
        /// level ids rise with the level. With owned level 1203, level 1202 counts as owned and
        /// 1204 does not. Unowned characteristics hold -1, so any positive id returns false, and
        /// unknown ids return false.
        /// </summary>
        public bool DoesPlayerOwnResearchLevel(int levelId) {
            ResearchCharacteristicWod characteristic = GetResearchCharacteristics(levelId);
            if (characteristic != null) {
                return levelId <= _ownedResearch[characteristic.Id];
            }

            return false;
        }

        /// <summary>
        /// Gets the next level id based on characteristic id
        /// </summary>
        /// <returns>The next level id from characteristic identifier.</returns>
        /// <param name="characteristicId">Characteristic identifier.</param>
        public int GetNextLevelIdFromCharacteristicId(int characteristicId) {
            // TryGetValue leaves id at 0 for an unknown characteristic, and unowned ones hold -1;
            // both fall through to the first level.
            int id;
            _ownedResearch.TryGetValue(characteristicId, out id);
            if (id > 0) {
                // When a level is owned, the next level is the NextLevelWodId stored on the owned
                // level's wod.
                return _allResearchesLevelsWods[id].NextLevelWodId;
            }

            // meaning the player has not bought this research yet, so return the first level of it.
            return GetFirstLevelIdFromCharacteristicId(characteristicId);
        }

        /// <summary>
        /// Accepts either a level id or a characteristic id, resolves the characteristic and
        /// returns the level the player owns in it, or null when nothing is owned or the id is
        /// unknown.
        /// </summary>
        public ResearchWod GetPlayerOwnedResearchLevelWod(int wodId) {
            ResearchCharacteristicWod characteristic = GetResearchCharacteristics(wodId);

            if (characteristic != null) {
                int levelWodId = _ownedResearch[characteristic.Id];
                if (levelWodId != -1) {
                    return _allResearchesLevelsWods[levelWodId];
                }
            }

            return null;
        }

        /// <summary>
        /// True only when a next level exists and at least one of its requirements is not
        /// fulfilled; no next level, or an id missing from the level table, gives false.
        /// </summary>
        public bool IsNextLevelRequirementLocked(int characteristicId) {
            int nextLevelWodId = GetNextLevelIdFromCharacteristicId(characteristicId);
            if (nextLevelWodId != INVALID_RESEARCH_WOD_ID) {
                ResearchWod nextLevelWod;
                _allResearchesLevelsWods.TryGetValue(nextLevelWodId, out nextLevelWod);

                if (null != nextLevelWod) {
                    MillenniumRequirementsSystem requirementsSystem = Systems.Get<MillenniumRequirementsSystem>();
                    int count = nextLevelWod.Requirements.Count;
                    for (int i = 0; i < count; i++) {
                        if (!requirementsSystem.GetFulfilled(nextLevelWod.Requirements[i])) {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        #region event Handling



        /// <summary>
        /// Passes server task updates to the shared task utilities under the RESEARCH tag, together
        /// with the builders that produce termination notifications.
        /// </summary>
        private void OnServerResearchTasksUpdatedEvent(ServerResearchTasksUpdatedEvent eventData) {
            ITaskSystem taskSystem = Systems.Get<ITaskSystem>();

            TaskUtilities.AddOrUpdateTasks<ResearchTask>(eventData.UpdatedTasks
                                , eventData.IsListComplete
                                , taskSystem
                                , "RESEARCH"
                                , LocalNotificationType.RESEARCH
                                , TaskTerminationNotificationBuilder
                                , CompletedTaskNotificationIdProvider);
        }

        /// <summary>
        /// Removes tasks by id with the server's reason, using the same tag, notification type and
        /// builders as the update handler.
        /// </summary>
        private void OnServerResearchTasksRemovedEvent(ServerResearchTasksRemovedEvent eventData) {
            ITaskSystem taskSystem = Systems.Get<ITaskSystem>();

            TaskUtilities.RemoveTasks(eventData.RemovedTaskIds
                            , eventData.ReasonToRemove
                            , taskSystem
                            , "RESEARCH"
                            , LocalNotificationType.RESEARCH
                            , TaskTerminationNotificationBuilder
                            , CompletedTaskNotificationIdProvider);
        }

        /// <summary>
        /// A complete list replaces _researches by reference and writes each level into
        /// _ownedResearch, while characteristics absent from that list keep their previous value. A
        /// partial list is merged entry by entry. ResearchUpdatedEvent is sent only when the event
        /// carries a list.
        /// </summary>
        private void OnServerResearchUpdatedEvent(ServerResearchUpdatedEvent eventData) {
            if (eventData.Researches != null) {
                if (eventData.IsListComplete) {
                    // Full update of all Researches data
                    _researches = eventData.Researches;

                    // Update local state
                    for (int i = 0; i < _researches.Count; i++) {
                        _ownedResearch[_researches[i].CharacteristicWodId] = _researches[i].LevelWodId;
                    }
                }
                else {
                    // Partial update of all Research data
                    for (int i = 0; i < eventData.Researches.Count; i++) {
                        ResearchProto research = eventData.Researches[i];
                        AddOrUpdateResearch(research);
                    }
                }

                EventsManager.SendEvent<ResearchUpdatedEvent>(null);
            }
        }

        #endregion

        #region public methods

        public void SetHelper(ResearchSystemHelper helper) {
            ResearchHelper = helper;
        }

        /// <summary>
        /// An unknown id still produces text: an empty name is passed through the name affix and
        /// localization.
        /// </summary>
        public string GetResearchName(int wodId) {
            ResearchCharacteristicWod characteristic = GetResearchCharacteristics(wodId);
            string name = string.Empty;
            if (characteristic != null) {
                name = characteristic.Name;
            }

            return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(name));
        }

        /// <summary>
        /// Returns the Level field of the owned level wod, or 0 when nothing is owned.
        /// </summary>
        public int GetCurrentResearchLevelValue(int characteristicId) {
            ResearchWod wod = GetPlayerOwnedResearchLevelWod(characteristicId);
            return wod == null ? 0 : wod.Level;
        }

        /// <summary>
        /// Locked when any required level is not owned; a characteristic with no required elements
        /// is never locked.
        /// </summary>
        public bool IsResearchLocked(int characteristicId) {
            ResearchCharacteristicWod characteristic = GetResearchCharacteristics(characteristicId);

            if (characteristic.ElementsRequired == null || characteristic.ElementsRequired.Count == 0) {
                return false;
            }

            bool allRequirementsMet = true;

            for (int i = 0; i < characteristic.ElementsRequired.Count; i++) {
                if (!DoesPlayerOwnResearchLevel(characteristic.ElementsRequired[i].TargetWodId)) {
                    allRequirementsMet = false;
                    break;
                }
            }

            return !allRequirementsMet;
        }

        /// <summary>
        /// Returns the first level in metadata order whose Level is at most 1, otherwise the first
        /// listed level; an unknown characteristic gives INVALID_RESEARCH_WOD_ID.
        /// </summary>
        public int GetFirstLevelIdFromCharacteristicId(int characteristicId) {
            List<ResearchWod> levelsByCharacteristic;
            if (!_levelsByCharacteristicId.TryGetValue(characteristicId, out levelsByCharacteristic)) {
                return INVALID_RESEARCH_WOD_ID;
            }

            for (int i = 0; i < levelsByCharacteristic.Count; i++) {
                ResearchWod wod = levelsByCharacteristic[i];
                if (wod.Level <= 1) {
                    return wod.Id;
                }
            }

            return levelsByCharacteristic[0].Id;
        }

        /// <summary>
        /// The maximum is the number of level wods grouped under the characteristic; unknown ids
        /// give 0.
        /// </summary>
        public int GetMaxLevelValue(int characteristicId) {
            List<ResearchWod> levelsByCharacteristic;
            _levelsByCharacteristicId.TryGetValue(characteristicId, out levelsByCharacteristic);
            return levelsByCharacteristic != null ? levelsByCharacteristic.Count : 0;
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for a tree type not added in SetupData.
        /// </summary>
        public ResearchTreeDescription GetTreeDescription(UnlockTreeStructureType treeType) {
            return _researchTrees[treeType];
        }

        /// <summary>
        /// Counts the owned required levels. With three requirements, all owned gives LIT; one or
        /// two owned gives PARTIAL if one of the owned ones sits on lineId, else UNLIT; none owned
        /// gives UNLIT. With no requirements, a count of 0 already meets the total, so the line is
        /// LIT.
        /// </summary>
        public SkillTreeLineState GetResearchLineState(int characteristicId, int lineId) {
            ResearchCharacteristicWod characteristic = GetResearchCharacteristics(characteristicId);
            List<ConnectorRequiredWod> requirements = characteristic.ElementsRequired;

            int completedCount = 0;
            bool isCompletedConnectorOnLineRequirement = false;
            for (int i = 0; i < requirements.Count; i++) {
                if (DoesPlayerOwnResearchLevel(requirements[i].TargetWodId)) {
                    completedCount++;
                    if (requirements[i].ConnectorLineWodId == lineId) {
                        isCompletedConnectorOnLineRequirement = true;
                    }
                }
            }

            if (completedCount >= requirements.Count) {
                return SkillTreeLineState.LIT; // all requirements completed
            }
            if (completedCount > 0) {
                return isCompletedConnectorOnLineRequirement ? SkillTreeLineState.PARTIAL : SkillTreeLineState.UNLIT;
            }

            return SkillTreeLineState.UNLIT;
        }

        /// <summary>
        /// Gets the research levels wod.
        /// </summary>
        /// <returns>The research levels wod.</returns>
        public ResearchWod GetResearchLevelsWod(int levelId) {
            ResearchWod wod;
            // TryGetValue leaves wod null for an unknown id, which callers such as
            // GetResearchCosts check.
            _allResearchesLevelsWods.TryGetValue(levelId, out wod);
            return wod;
        }

        /// <summary>
        /// Only raises a request event; nothing local changes here, since _ownedResearch is updated
        /// solely by the server research events.
        /// </summary>
        public void StartResearch(int characteristicId, bool isInstant) {
            EventsManager.SendEvent(new ResearchStartRequestEvent {
                CharacteristicId = characteristicId,
                IsInstant = isInstant
            });
        }

        /// <summary>
        /// Returns a new list, so callers may change it without touching the tree table.
        /// </summary>
        public List<UnlockTreeStructureType> GetResearchTreeTypes() {
            List<UnlockTreeStructureType> treeTypes = new List<UnlockTreeStructureType>();

            foreach (UnlockTreeStructureType type in _researchTrees.Keys) {
                treeTypes.Add(type);
            }

            return treeTypes;
        }

        /// <summary>
        /// Returns the first tree whose lists contain the id, whether a level or a characteristic
        /// id; an id found in no tree throws ArgumentOutOfRangeException.
        /// </summary>
        public UnlockTreeStructureType GetTreeStructureType(int wodId) {
            foreach (UnlockTreeStructureType type in _researchTrees.Keys) {
                if (_researchTrees[type].IsLevelOrCharacteristicWodIdContained(wodId)) {
                    return type;
                }
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Same value as GetResearchTime, so the total is the stat-modified time.
        /// </summary>
        public long GetResearchTotalTime(int levelId) {
            return GetResearchTime(levelId);
        }

        public void OpenResearchTreeScreen(UnlockTreeStructureType treeType) {
            ResearchHelper.OpenResearchTreeScreen(treeType);
        }

        /// <summary>
        /// Tries the id as a level first and maps it to its target characteristic, otherwise reads
        /// it as a characteristic id; returns null when neither table has it.
        /// </summary>
        public ResearchCharacteristicWod GetResearchCharacteristics(int researchLevelOrCharacteristicWodId) {
            ResearchWod researchLevelWod;
            ResearchCharacteristicWod characteristicWod;
            if (_allResearchesLevelsWods.TryGetValue(researchLevelOrCharacteristicWodId, out researchLevelWod)
                && researchLevelWod != null) {
                _allResearchesCharacteristicsWods.TryGetValue(researchLevelWod.TargetCharacteristicWodId, out characteristicWod);
            }
            else {
                _allResearchesCharacteristicsWods.TryGetValue(researchLevelOrCharacteristicWodId, out characteristicWod);
            }

            return characteristicWod;
        }

        /// <summary>
        /// The icon name is the icon affix applied to the characteristic name, with a fixed
        /// fallback name for unknown ids.
        /// </summary>
        public string GetResearchIcon(int wodId) {
            ResearchCharacteristicWod characteristic = GetResearchCharacteristics(wodId);
            if (characteristic != null) {
                return Systems.Get<IAffixesHolder>().Affixes.Icon.Format(characteristic.Name);
            }

            return "ResearchUnknownIcon";
        }

        /// <summary>
        /// Works like GetResearchIcon but uses the icon-list affix and its own fallback.
        /// </summary>
        public string GetResearchIconList(int wodId) {
            ResearchCharacteristicWod characteristic = GetResearchCharacteristics(wodId);
            if (characteristic != null) {
                return Systems.Get<IAffixesHolder>().Affixes.IconList.Format(characteristic.Name);
            }

            return "ResearchUnknownIconList";
        }

        /// <summary>
        /// Adds two parts. For each cost the player cannot pay, it adds the total cost of the best
        /// resource pack suggested for that item and quantity. If any time-skip mapping exists, it
        /// also adds the cost of skipping the stat-modified research time with the first mapping.
        /// An unknown levelId makes the indexer throw KeyNotFoundException.
        /// </summary>
        public double GetInstantPrice(int levelId) {
            RequirementsSystem requirementsSystem = Systems.Get<RequirementsSystem>();
            double instantPrice = 0;

            if (_allResearchesLevelsWods[levelId] != null) {
                ConsumableSuggester consumableSuggester = Systems.Get<ConsumablesSystem>().ConsumableSuggester;

                List<IQuantityItemWod> itemsNeeded = GetResearchCosts(levelId);
                for (int i = 0; i < itemsNeeded.Count; i++) {
                    IQuantityItemWod itemNeeded = itemsNeeded[i];

                    // Lack item quantity
                    if (!requirementsSystem.GetFulfilled(itemNeeded)) {
                        // A null option means no pack was suggested for this item, and it adds
                        // nothing to the price.
                        ConsumableSuggester.ConsumablePackOption pkOption = consumableSuggester.GetBestResourcePackOption(itemNeeded.Id, itemNeeded.IntegerQuantity);
                        if (pkOption != null) {
                            instantPrice += pkOption.TotalCost;
                        }
                    }
                }

                // calculate the price of the instant research upgrade 
                TimeSkipInstantBuyMapping[] TimeSkipInstantBuyMappings = Systems.Get<ConsumablesSystem>().ConsumablesMetadata.TimeSkipInstantBuyMappings;

                // Only the first mapping is used, and a research time of 0 adds nothing.
                if (TimeSkipInstantBuyMappings.Length > 0) {
                    int upgradeTime = GetResearchTime(levelId);
                    if (upgradeTime > 0) {
                        ConsumableSuggester.ConsumablePackOption pkOption = consumableSuggester.GetBestTimeSkipOption(TimeSkipInstantBuyMappings[0].Id, upgradeTime);                  
                        instantPrice += pkOption.TotalCost;
                    }
                }
            }

            return instantPrice;
        }

        public int GetResearchTime(int levelId) {
            ResearchWod wod;
            _allResearchesLevelsWods.TryGetValue(levelId, out wod);
            return GetResearchTime(wod);
        }

        /// <summary>
        /// Returns the level's base ResearchTime after the stats helper applies the Research time
        /// modifier.
        /// </summary>
        public int GetResearchTime(ResearchWod levelWod) {
            int researchTime = levelWod.ResearchTime;
            return Systems.Get<MillenniumStatsSystem>().StatsHelper.GetModifiedTimeInSeconds(TimeStatModifierType.Research, researchTime, 1);
        }

        #region Specs

        /// <summary>
        /// The stats helper receives the next level first and the current level second.
        /// </summary>
        public List<IQuantityItemWod> GetIncrementalAbilities(ResearchWod current, ResearchWod nextLevel) {
            return Systems.Get<MillenniumStatsSystem>().StatsHelper.GetIncrementalAbilities(nextLevel, current);
        }

        #endregion

        #region Costs

        /// <summary>
        /// Each cost quantity is multiplied by the cost-reduction stat value, so 200 with a value
        /// of 0.75 becomes 150. The list is ordered by ascending
        /// MillenniumBuildingSystem.ResourceOrder, and an unknown id yields an empty list.
        /// </summary>
        public List<IQuantityItemWod> GetResearchCosts(int researchId) {
            ResearchWod researchLevelWod = GetResearchLevelsWod(researchId);
            List<IQuantityItemWod> list = new List<IQuantityItemWod>();
            if (researchLevelWod != null) {
                double StatValue = Systems.Get<StatsSystem>().GetStatValueById(_researchCostReductionStatId.Id);

                for (int i = 0; i < researchLevelWod.Costs.Count; i++) {
                    IQuantityItemWod qItemWod = researchLevelWod.Costs[i];
                    list.Add(new QuantityItemWod(qItemWod.Id, qItemWod.Quantity * StatValue));
                }
            }

            // Sorting
            list.Sort((x, y) => MillenniumBuildingSystem.ResourceOrder[x.Id] - MillenniumBuildingSystem.ResourceOrder[y.Id]);
            return list;
        }

        #endregion

        #endregion
    }
}
