/*
 * Keeps the client-side state of base quests. SetGameConfig indexes quest level and characteristic
 * metadata from the game config, and UpdateQuests merges server quest snapshots into an active
 * map. From that map the handler derives the completed, recommended and sorted id lists.
 * SetGameConfig must run before anything else, because every lookup and the stats system reference
 * are set up there. UpdateQuests rebuilds the sorted list, ordered by required base level and then
 * by recommended order, and the UI reads per-category entries through GetBaseQuestEntryIds.
 * Finishing a quest is a round trip: SendFinishQuestEvent sets a pending guard, FinishQuest or
 * FinishQuestRefused clears it, and FinishQuest also removes the quest from the local lists.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Quest.Data;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.Quest.MetaData;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Millenium.Tasks;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.Quest.Handlers
{
	public class QuestBaseQuestHandler: QuestHandler
	{
		#region
		/// <summary>
		/// Constructor
		/// </summary>
		public QuestBaseQuestHandler() {}
        #endregion

        #region Private members
        /// <summary>
        /// Id of the quest whose finish request is outstanding. A value of zero or less means no
        /// request is pending, and SendFinishQuestEvent only sends while that holds.
        /// </summary>
        private	int _finishResponseQuestId;
		/// <summary>
		/// Category ids in ascending CategoryOrder, filled by SetGameConfig. GetQuestCategorieIds
		/// hands out this same list, not a copy.
		/// </summary>
		private	readonly List<int>	_questCategorieWodIds								= new List<int>();

        /// <summary>
        /// Level metadata keyed by level id. The first entry for an id wins, so later duplicates in
        /// the config are ignored.
        /// </summary>
        private readonly Dictionary<int, BaseQuestLevelWod> _baseQuestLevlesByWodId     = new Dictionary<int, BaseQuestLevelWod>();
        /// <summary>
        /// Characteristic for each level id. A level whose TargetCharacteristicWodId matches no
        /// characteristic gets no entry here, and lookups for it return null.
        /// </summary>
        private readonly Dictionary<int, BaseQuestCharacteristicsWod> _baseQuestCharacteristicByLevelWodId = new Dictionary<int, BaseQuestCharacteristicsWod>();

        /// <summary>
        /// Level ids whose progress has reached the completing value, with no duplicates. An id
        /// leaves this list only through FinishQuest or a full UpdateQuests reset.
        /// </summary>
        private readonly List<int> _completedQuestLevelIds                            = new List<int>();
        /// <summary>
        /// Lazily grown list of recommended quest ids. GetRecommendedQuestList returns it directly,
        /// so callers see later changes to it.
        /// </summary>
        private readonly List<int> _recommendedQuestIds                               = new List<int>();
        /// <summary>
        /// Active quest ids in display order, rebuilt by SortAvailableList.
        /// </summary>
        private readonly List<int> _sortedQuestIdList                                 = new List<int>();
        /// <summary>
        /// Latest server snapshot per quest WodId. A newer snapshot for the same id overwrites the
        /// older one.
        /// </summary>
        private readonly Dictionary<int, Com.Elroria.Millennium.Protobuf.Quests.BaseQuest> _activeBaseQuestsById = new Dictionary<int, Com.Elroria.Millennium.Protobuf.Quests.BaseQuest>();

		/// <summary>
		/// Both badge events are allocated once and reused on every send.
		/// </summary>
		private readonly StartUpdateBadgeAnimationEvent _startUpdateBadgeAnimationEvent       = new StartUpdateBadgeAnimationEvent();
		private readonly StopUpdateBadgeAnimationEvent  _stopUpdateBadgeAnimationEvent        = new StopUpdateBadgeAnimationEvent();


        private MillenniumStatsSystem _statsSystem;
        /// <summary>
        /// One-way flag. Once the player's base level reaches the hint limit it is set, and badge
        /// events stop for the rest of this handler's life.
        /// </summary>
        private bool _hasReachedCollectCompletedHintMaxBaseLevel;
        #endregion

        /// <summary>
        /// Forwards to the quest system's helper, which supplies the stat ids, caps and category
        /// ids used throughout this handler.
        /// </summary>
        private QuestSystemHelper QuestSystemHelper
        {
            get { return QuestSystem.QuestSystemHelper; }
        }

        public override void SetGameConfig(QuestsMetadata config)
        {
            base.SetGameConfig(config);
            // The stats system is cached here, so the stat-reading methods below depend on
            // SetGameConfig having run first.
            _statsSystem = Systems.Get<MillenniumStatsSystem>();

			//set dictionaries
            foreach (BaseQuestLevelWod currentLevel in GameConfig.BaseQuestLevels)
            {
                if (!_baseQuestLevlesByWodId.ContainsKey(currentLevel.Id))
			    {
				    _baseQuestLevlesByWodId.Add(currentLevel.Id, currentLevel);
			    }

				if (!_baseQuestCharacteristicByLevelWodId.ContainsKey(currentLevel.Id))
                {
                    //get base quest charateristic for base quest level 
					BaseQuestCharacteristicsWod characteristicsWod = Array.Find(GameConfig.BaseQuestCharacteristics, characteristic => characteristic.Id == currentLevel.TargetCharacteristicWodId);
					if (characteristicsWod != null)
					{
						_baseQuestCharacteristicByLevelWodId.Add (currentLevel.Id, characteristicsWod);
					}
                }
            }
		  

			//Get the catagories that you want when they are in the order that you want them
			List<QuestCategoryWod> categoriesWods  = new List<QuestCategoryWod> ();
			for (int i = 0; i < GameConfig.QuestCategories.Length; ++i)
			{
				categoriesWods.Add(GameConfig.QuestCategories[i]);
			}

			// Sorts ascending by CategoryOrder using the difference as the comparison. List.Sort
			// is not stable, so categories with equal order may come out in any relative order.
			categoriesWods.Sort((a,b) => a.CategoryOrder - b.CategoryOrder);

			for (int i = 0; i < categoriesWods.Count; ++i)
			{
				_questCategorieWodIds.Add(categoriesWods[i].Id);
			}
        }

        /// <summary>
        /// Clears only the recommended and sorted lists. Completed ids and active snapshots stay
        /// until the next full UpdateQuests.
        /// </summary>
        public void ResetQuests()
        {
            _recommendedQuestIds.Clear();
            _sortedQuestIdList.Clear();
        }

        /// <summary>
        /// With ignoreUnchanged true, the incoming quests are merged into the existing state.
        /// Quests absent from this message keep their old snapshot. With false, every derived list
        /// and the active map are cleared first, so the message replaces the whole state.
        /// </summary>
        public override void UpdateQuests(Data.Quests quests, bool ignoreUnchanged = true)
        {
            if (!ignoreUnchanged)
            {
                _completedQuestLevelIds.Clear();
                _recommendedQuestIds.Clear();
                _sortedQuestIdList.Clear();
                _activeBaseQuestsById.Clear();
            }

            for (int i = 0; i < quests.BaseQuests.Count; i++)
            {
                UpdateActiveQuests(quests.BaseQuests[i]);

                // The private overload is used here so the snapshot just received is tested
                // directly. A level id unknown to the config never counts as completed.
                if (IsQuestCompleted(quests.BaseQuests[i]))
                {
                    UpdateCompletedQuests(quests.BaseQuests[i].WodId);
                    // A quest that just completed is dropped from the recommended list, so
                    // GetRecommendedQuestList can fill the slot with the next open quest.
                    UpdateRecommendedList(quests.BaseQuests[i].WodId);
                }
            }

            // The sorted list is rebuilt only when the message carries base quests. An empty
            // message leaves the previous order in place.
            if (quests.BaseQuests.Count > 0)
            {
                SortAvailableList();
            }

            // Re-evaluates the badge animation after every update, because the completed count may
            // have changed.
            StartCollectCompletedQuestAnimation();
        }

        public override void UpdateQuestsNotice(Data.Quests quests)
        {
            UpdateQuests(quests);
        }

        public bool FinishQuest(int questId)
        {
            // List.Find returns the matching element itself, or 0 if none matches. This value is
            // the quest id when found, not a position, so the check below relies on ids being
            // positive.
            int questIndex = _completedQuestLevelIds.Find(quest => quest == questId);
            // Clears the pending-finish guard so SendFinishQuestEvent can send again, whether or
            // not the finished quest is still in the completed list.
            _finishResponseQuestId = 0;
            if (questIndex > 0)
            {
                // Removes the quest from the completed, active and sorted lists, so it disappears
                // from every category view. The recommended list is left as it is.
                _completedQuestLevelIds.Remove(questIndex);
                _activeBaseQuestsById.Remove(questId);
                _sortedQuestIdList.Remove(questId);

                // Listeners are told of the change before the reward notification is shown.
                EventsManager.SendEvent<QuestsUpdatedEvent>(null);
                ShowNotification(questId);
                StartCollectCompletedQuestAnimation();
            }

            return questIndex > 0;
        }

        private void ShowNotification(int questId)
        {
            // Rewards come from the level metadata. For an id unknown to the config,
            // GetBaseQuestRewards returns null and that null is passed on to the conversion.
            QuestSystemHelper.ShowRewardsNotification(QuestSystem.NotificationBaseQuestCollected.Id, QuantityItemWod.ToProtobufQuantity(GetBaseQuestRewards(questId)));
        }

        /// <summary>
        /// Adds the id unless it is already present. This keeps the completed count used by the
        /// badge logic from growing when the same quest is reported again.
        /// </summary>
        private void UpdateCompletedQuests(int questWodId)
		{
			//check if quest is already completed before
			for (int i = 0; i < _completedQuestLevelIds.Count; ++i)
			{
				if (_completedQuestLevelIds [i] == questWodId)
				{
					return;
				}
			}

			_completedQuestLevelIds.Add (questWodId);
		}

		private void UpdateRecommendedList(int questWodId)
		{
			// As in FinishQuest, Find yields the id itself or 0, so a positive value means the id
			// was present.
			int questId = _recommendedQuestIds.Find (quest => quest == questWodId);
			if (questId > 0)
			{
				_recommendedQuestIds.Remove (questWodId);
			}
		}

		private void UpdateActiveQuests(Com.Elroria.Millennium.Protobuf.Quests.BaseQuest baseQuest) 
		{
            _activeBaseQuestsById[baseQuest.WodId] = baseQuest;
		}

		private bool IsQuestCompleted(Com.Elroria.Millennium.Protobuf.Quests.BaseQuest baseQuest)
		{
			BaseQuestLevelWod baseQuestLevelWod = GetBaseQuestLevelWod_System(baseQuest.WodId);
	        // Completed when progress is at least the completing value. For example, a value of 5
	        // with progress 5 is completed, but progress 4.9 is not.
	        return baseQuestLevelWod != null && baseQuestLevelWod.CompletingConditionValue <= baseQuest.Progress;
		}

	    /// <summary>
	    /// Returns null when the level id has no characteristic. Callers that read fields from the
	    /// result must check for null first.
	    /// </summary>
	    public BaseQuestCharacteristicsWod GetBaseQuestCharacteristicWod_System(int questLevelId)
		{
			BaseQuestCharacteristicsWod characteristicsWod;
            _baseQuestCharacteristicByLevelWodId.TryGetValue(questLevelId, out characteristicsWod);
			return characteristicsWod;
		}

		private BaseQuestLevelWod GetBaseQuestLevelWod_System(int questLevelId)
		{
			BaseQuestLevelWod baseQuestLevelWod;
            _baseQuestLevlesByWodId.TryGetValue(questLevelId, out baseQuestLevelWod);
			return baseQuestLevelWod;
		}

		private QuestCategoryWod GetQuestCategoryWod_System(int categoryId)
		{
			QuestCategoryWod categoryWod = Array.Find(GameConfig.QuestCategories, category => category.Id == categoryId);
			return categoryWod;
		}

		/// <summary>
		/// Walks the sorted list and collects up to entryCount ids in the given category that are
		/// still open. The result keeps the base-level and recommended-order ordering.
		/// </summary>
		private List<int> GetActiveQuestListByCategory(int entryCount, int category)
		{
			List<int> questLevelWodCategoryIds = new List<int>();

			int entrys = 0;
            for (int q = 0; q < _sortedQuestIdList.Count; q++)
			{
                BaseQuestCharacteristicsWod charachteristicsWod = GetBaseQuestCharacteristicWod_System(_sortedQuestIdList[q]);
				if (charachteristicsWod.CategoryWodId == category &&
					entrys < entryCount && 
					!IsQuestCompleted(_sortedQuestIdList[q]))
                {
                    entrys++;        
                    questLevelWodCategoryIds.Add(_sortedQuestIdList[q]);
                }
            }

	        return questLevelWodCategoryIds;
		}

		private List<int> GetCompletedQuestList(int entryCount)
		{
			List<int> questLevelWodCategoryIds = new List<int>();

			// Completed ids are ordered by the same key as active ones before the list is cut, so
			// the Done view shows the lowest required base levels first.
			List<int> completedQuestsMaxBaseLevel = GetSortedQuestIdsByOrderByBase (_completedQuestLevelIds);
			
			// Copies at most entryCount ids. If fewer are completed, the result is simply shorter.
			for (int i = 0; i < entryCount;++i)
			{
				if (completedQuestsMaxBaseLevel.Count > i)
				{
					questLevelWodCategoryIds.Add(completedQuestsMaxBaseLevel [i]);
				}
			}


			return questLevelWodCategoryIds;
		}

		/// <summary>
		/// Tops up the shared recommended list from the sorted list with open quests not already in
		/// it, stopping once it holds entryCount ids. If the list is already longer than
		/// entryCount, it is returned unchanged. For example, with entryCount 3, recommended [5]
		/// and sorted [5,7,9,11] all open, 7 and 9 are added and [5,7,9] is returned when 11 is
		/// reached.
		/// </summary>
		private List<int> GetRecommendedQuestList(int entryCount)
		{
		    if (_recommendedQuestIds.Count <= entryCount)
		    {
                for (int i = 0; i < _sortedQuestIdList.Count; ++i)
                {
                    if (!IsQuestCompleted(_sortedQuestIdList[i]))
                    {
                        // This check comes before the add, so a list that reaches entryCount on
                        // the last sorted id is still returned through the final return below.
                        if (_recommendedQuestIds.Count == entryCount)
                        {
                            return _recommendedQuestIds;
                        }
                        if (!_recommendedQuestIds.Contains(_sortedQuestIdList[i]))
						{
							_recommendedQuestIds.Add(_sortedQuestIdList[i]);
                        }
                    }
                }
		    }
		    return _recommendedQuestIds;
		}

        /// <summary>
        /// Returns the open quest that is the (index+1)th match for matcher in sorted order: index
        /// 0 gives the first match and index 1 the second. It returns -1 when there are fewer
        /// matches than that.
        /// </summary>
        public int FindQuestMatchingInOrder(int index, Predicate<int> matcher)
	    {
	        for (int i = 0; i < _sortedQuestIdList.Count; ++i)
	        {
	            int questId = _sortedQuestIdList[i];
	            if (IsQuestCompleted(questId) == false)
	            {
	                bool isMatch = matcher(questId);
	                if (isMatch)
	                {
	                    index--;
	                    if (index < 0)
	                    {
	                        return questId;
	                    }
	                }
	            }
	        }
	        return -1;
	    }

        /// <summary>
        /// Builds a two-level map, recommended order to required base level to level, from the
        /// active quests, then flattens it into _sortedQuestIdList. The arguments are bound by
        /// position to the helper parameters, so the two lists arrive in the helper as required
        /// base levels and recommended orders.
        /// </summary>
        private void SortAvailableList()
        {
			Dictionary<int, Dictionary<int, BaseQuestLevelWod>> questLevelByOrderByBaseLevel = new Dictionary<int, Dictionary<int, BaseQuestLevelWod>> ();
            List<int> baseLevels = new List<int>();
            List<int> recommendedOrders = new List<int>();

            _sortedQuestIdList.Clear();
            foreach (KeyValuePair<int, Com.Elroria.Millennium.Protobuf.Quests.BaseQuest> activeQuestsByIdEntry in _activeBaseQuestsById)
            {
                AddIdsByOrderByBase(activeQuestsByIdEntry.Key, ref baseLevels, ref recommendedOrders, ref questLevelByOrderByBaseLevel);
            }

			_sortedQuestIdList.AddRange(GetSortedIdsByOrderByBase(ref baseLevels, ref recommendedOrders, ref questLevelByOrderByBaseLevel));
        }

        /// <summary>
        /// Skips ids that lack either level or characteristic metadata. When two quests share both
        /// recommended order and required base level, the one processed last overwrites the other,
        /// and only that one appears in the sorted output.
        /// </summary>
        private void AddIdsByOrderByBase(int questId, ref List<int> recommendedOrders, ref List<int> baseLevels, ref Dictionary<int, Dictionary<int, BaseQuestLevelWod>> questLevelByOrderByBaseLevel)
        {
            //needed sorting values
            BaseQuestCharacteristicsWod characteristic = GetBaseQuestCharacteristicWod_System(questId);
            BaseQuestLevelWod levelWod = GetBaseQuestLevelWod_System(questId);

            if (characteristic != null &&
                levelWod != null)
            {
                if (!questLevelByOrderByBaseLevel.ContainsKey(characteristic.RecommendedOrder))
                {
                    questLevelByOrderByBaseLevel.Add(characteristic.RecommendedOrder, new Dictionary<int, BaseQuestLevelWod>());
                }
                int requiredBaseLevel = GetRequiredBaseLevel(levelWod);

                // Each recommended order and base level value is recorded once in its list. The
                // sort step later iterates these distinct values.
                questLevelByOrderByBaseLevel[characteristic.RecommendedOrder][requiredBaseLevel] = levelWod;
                AddToList(ref baseLevels, requiredBaseLevel);
                AddToList(ref recommendedOrders, characteristic.RecommendedOrder);
            }
        }

		/// <summary>
		/// Sorts both key lists ascending. The outer loop runs over base levels and the inner loop
		/// over orders, so the result is grouped by required base level and then ordered by
		/// recommended order. For example, entries (order 2, level 1), (order 1, level 3) and
		/// (order 1, level 1) come out as level 1 order 1, then level 1 order 2, then level 3 order
		/// 1.
		/// </summary>
		private List<int> GetSortedIdsByOrderByBase(ref List<int> recommendedOrders, ref List<int> baseLevels, ref Dictionary<int, Dictionary<int, BaseQuestLevelWod>> questLevelByOrderByBaseLevel)
        {
            recommendedOrders.Sort();
            baseLevels.Sort();

			List<int> sortedQuestIdList = new List<int> ();
			for (int i = 0; i < baseLevels.Count; i++)
            {
                for (int j = 0; j < recommendedOrders.Count; ++j)
                {
					BaseQuestLevelWod questLevel;
                    // Not every order has an entry at every base level, so TryGetValue skips the
                    // empty combinations.
                    if (questLevelByOrderByBaseLevel[recommendedOrders[j]].TryGetValue(baseLevels[i], out questLevel))
                    {
						sortedQuestIdList.Add(questLevel.Id);
                    }
                }
            }
	        return sortedQuestIdList;
        }

        /// <summary>
        /// Same ordering as SortAvailableList, but applied to an arbitrary id list and built with
        /// fresh local structures. Shared state is not touched.
        /// </summary>
        private List<int> GetSortedQuestIdsByOrderByBase(IList<int> questIds)
        {
            Dictionary<int, Dictionary<int, BaseQuestLevelWod>> questLevelByOrderByBaseLevel = new Dictionary<int, Dictionary<int, BaseQuestLevelWod>>();
            List<int> baseLevels = new List<int>();
            List<int> recommendedOrders = new List<int>();
            for (int i = 0; i < questIds.Count; i++)
            {
                AddIdsByOrderByBase(questIds[i], ref baseLevels, ref recommendedOrders, ref questLevelByOrderByBaseLevel);
            }
            return GetSortedIdsByOrderByBase(ref baseLevels, ref recommendedOrders, ref questLevelByOrderByBaseLevel);
        }

        private int GetRequiredBaseLevel(BaseQuestLevelWod baseQuestLevel)
        {
            // A level with no requirement on the base level stat sorts as required base level 0,
            // ahead of every level that has one.
            ActualRequirementWod baseLevelRequirements = baseQuestLevel.Requirements.Find(requirement => requirement.TargetId == QuestSystemHelper.BaseLevelStatWodId);
            return baseLevelRequirements == null ? 0 : baseLevelRequirements.Quantity;
        }

	    /// <summary>
	    /// A linear scan keeps the list free of duplicates. The lists here hold only the distinct
	    /// sort keys.
	    /// </summary>
	    private static void AddToList(ref List<int> list, int value)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == value)
                {
                    return;
                }
            }

            list.Add(value);
        }

        private void StartCollectCompletedQuestAnimation()
        {
            if (!_hasReachedCollectCompletedHintMaxBaseLevel)
            {
                IValueStat baseLevelStat = _statsSystem.GetStatById(QuestSystemHelper.BaseLevelStatWodId);
                // The badge is only driven below the base-level limit. Inside that range the
                // animation starts when more than CollectCompletedQuestHintCap quests are
                // completed and stops otherwise. For example, a cap of 2 with 3 completed starts
                // it, and 2 completed stops it.
                if (baseLevelStat.Value < QuestSystemHelper.CollectCompletedQuestHintUntilBaseLevel)
                {
                    if (_completedQuestLevelIds.Count > QuestSystemHelper.CollectCompletedQuestHintCap)
                    {
                        EventsManager.SendEvent(_startUpdateBadgeAnimationEvent);
                    }
                    else if (_completedQuestLevelIds.Count <= QuestSystemHelper.CollectCompletedQuestHintCap)
                    {
                        EventsManager.SendEvent(_stopUpdateBadgeAnimationEvent);
                    }
                }
                else
                {
                    // At or above the limit, a final stop is sent and the flag keeps this method
                    // from sending anything again.
                    EventsManager.SendEvent(_stopUpdateBadgeAnimationEvent);
                    _hasReachedCollectCompletedHintMaxBaseLevel = true;
                }
            }
        }

        public string GetLocalizedQuestName(int questLevelId)
        {
            BaseQuestLevelWod levelWod = GetBaseQuestLevelWod_System(questLevelId);
            // Unknown levels are localized with a completing value of 0, and the characteristic
            // passed along may be null.
            int completingConditionValue = 0;
            if (levelWod != null)
            {
                completingConditionValue = levelWod.CompletingConditionValue;
            }
            return QuestLocalizationHelper.GetLocalizedName(GetBaseQuestCharacteristicWod_System(questLevelId), completingConditionValue);
        }

        public string GetLocalizedQuestDescription(int questLevelId)
        {
            BaseQuestLevelWod levelWod = GetBaseQuestLevelWod_System(questLevelId);
            int completingConditionValue = 0;
            if (levelWod != null)
            {
                completingConditionValue = levelWod.CompletingConditionValue;
            }
            return QuestLocalizationHelper.GetLocalizedDescription(GetBaseQuestCharacteristicWod_System(questLevelId), completingConditionValue);
        }

        public string GetDebugName(int questLevelWodId)
        {
            BaseQuestLevelWod baseQuestLevelWod = GetBaseQuestLevelWod_System(questLevelWodId);
            return baseQuestLevelWod == null ? string.Empty : baseQuestLevelWod.DebugName;
        }

        public string GetQuestCategoryName(int categoryId)
        {
            QuestCategoryWod baseQuestLevelWod = GetQuestCategoryWod_System(categoryId);
            // The completed quest count is passed as the numeric argument to the localization
            // lookup for every category.
            return baseQuestLevelWod == null ? String.Empty : Systems.Get<LocalizationSystem>().Text(baseQuestLevelWod.Names, _completedQuestLevelIds.Count);
        }

        public string GetQuestCategoryRawName(int categoryId)
        {
            QuestCategoryWod baseQuestLevelWod = GetQuestCategoryWod_System(categoryId);
            return baseQuestLevelWod == null ? String.Empty : baseQuestLevelWod.Name;
        }

		public string GetQuestIconId(int questLevelId)
		{
			return QuestLocalizationHelper.GetIconId(GetBaseQuestCharacteristicWod_System(questLevelId));
		}

        /// <summary>
        /// Prefers the resource model's icon. Failing that, it formats the stat item's name with
        /// the icon affix, and if the id is neither, it falls back to the fixed unknown-icon id.
        /// </summary>
        public string GetRewardIconId(int rewardId)
        {
            const string unknownRewardIcon = "UnknownRewardIcon";
            string rewardIconId = unknownRewardIcon;
            ResourceModel resource = _statsSystem.GetResourceModelByStatId(rewardId);
            if (resource == null)
            {
                IItemWod item = _statsSystem.GetStatWodById(rewardId);
                rewardIconId = item == null ? unknownRewardIcon : Systems.Get<IAffixesHolder>().Affixes.Icon.Format(item.Name);
            }
            else
            {
                rewardIconId = resource.IconId;
            }
            return rewardIconId;
        }

        /// <summary>
        /// Dispatches on the category's type. The recommended and done categories use their own
        /// caps and sources, and every other category lists its open quests from the sorted list.
        /// </summary>
        public List<int> GetBaseQuestEntryIds(int category)
        {
            switch (GetBaseQuestCategoryTypeById(category))
            {
                case BaseQuestCategoryType.Recommended:
                    return GetRecommendedQuestList(QuestSystemHelper.RecommendedCategoryEntryMaxCount);
                case BaseQuestCategoryType.Done:
                    return GetCompletedQuestList(QuestSystemHelper.DoneCategoryEntryMaxCount);
                case BaseQuestCategoryType.Other:
                    return GetActiveQuestListByCategory(QuestSystemHelper.CategoryEntryMaxCount, category);
                default:
                    return GetActiveQuestListByCategory(QuestSystemHelper.CategoryEntryMaxCount, category);
            }
        }

		public List<int> GetRecommendedQuestList()
		{
            return GetRecommendedQuestList(QuestSystem.QuestSystemHelper.RecommendedCategoryEntryMaxCount);
		}

        /// <summary>
        /// Also tops up the shared recommended list as a side effect. It returns -1 when no open
        /// quest is available.
        /// </summary>
        public int GetFirstRecommendedQuestLevelWodId()
        {
            List<int> recommendedQuestLevelWodIds = GetRecommendedQuestList(QuestSystem.QuestSystemHelper.RecommendedCategoryEntryMaxCount);
            if (recommendedQuestLevelWodIds != null && recommendedQuestLevelWodIds.Count > 0)
            {
                return recommendedQuestLevelWodIds[0];
            }
            return -1;
        }

        public int GetBaseQuestConditionValue(int questWodId)
        {
            BaseQuestLevelWod baseQuest = GetBaseQuestLevelWod_System(questWodId);
            // Falls back to 1 for unknown ids, while GetQuestCompletionValue returns -1 in the
            // same case.
            return baseQuest != null ? baseQuest.CompletingConditionValue : 1;
        }

        public int GetBaseQuestCurrentProgress(int questWodId)
        {
            Com.Elroria.Millennium.Protobuf.Quests.BaseQuest baseQuest;
            if (_activeBaseQuestsById.TryGetValue(questWodId, out baseQuest))
            {
                // Progress is converted to float and floored, so a progress of 2.7 is reported as
                // 2.
                return UnityEngine.Mathf.FloorToInt((float)baseQuest.Progress);
            }
            return 0;
        }

        public BaseQuestCategoryType GetBaseQuestCategoryTypeById(int categoryId)
        {
            if (categoryId == QuestSystemHelper.RecommendedCategoryWodId)
            {
                return BaseQuestCategoryType.Recommended;
            }
            if (categoryId == QuestSystemHelper.DoneCategoryWodId)
            {
                return BaseQuestCategoryType.Done;
            }
            return BaseQuestCategoryType.Other;
        }

        /// <summary>
        /// Looks the snapshot up by id. A quest without a snapshot or without level metadata counts
        /// as not completed.
        /// </summary>
        public bool IsQuestCompleted(int questWodId)
        {
            Com.Elroria.Millennium.Protobuf.Quests.BaseQuest activeBaseQuest;
            if (_activeBaseQuestsById.TryGetValue(questWodId, out activeBaseQuest))
            {
                BaseQuestLevelWod baseQuestLevelWod = GetBaseQuestLevelWod_System(questWodId);
                if (baseQuestLevelWod != null)
                {
                    return activeBaseQuest.Progress >= baseQuestLevelWod.CompletingConditionValue;
                }
            }
            return false;
        }

        public bool HaveCompletedQuests
        {
            get { return _completedQuestLevelIds.Count > 0; }
        }

        public override int GetCompletedQuestsCount()
        {
            return _completedQuestLevelIds.Count;
        }

        public List<QuantityItemWod> GetBaseQuestRewards(int baseQuestId)
        {
            BaseQuestLevelWod baseQuestLevelWod = GetBaseQuestLevelWod_System(baseQuestId);
            return baseQuestLevelWod == null ? null : baseQuestLevelWod.Rewards;
        }

		/// <summary>
		/// Returns the internal list itself, so changes made by the caller affect this handler.
		/// </summary>
		public List<int> GetQuestCategorieIds()
		{
			return _questCategorieWodIds;
		}

		public int GetBaseQuestGoToTargetId(int questId)
		{
			BaseQuestCharacteristicsWod characteristicsWod = GetBaseQuestCharacteristicWod_System(questId);
			// Returns 0 when no characteristic exists for the level id.
			return characteristicsWod != null ? characteristicsWod.GoTo.TargetWodId : 0;
		}

        public int GetBaseQuestGoToTypeId(int questId)
        {
            BaseQuestCharacteristicsWod characteristicsWod = GetBaseQuestCharacteristicWod_System(questId);
            return characteristicsWod != null ? characteristicsWod.GoTo.TypeWodId : 0;
        }

        public void SendFinishQuestEvent(int baseQuestId)
        {
            // Only one finish request may be outstanding at a time. Further calls are dropped
            // until FinishQuest or FinishQuestRefused resets _finishResponseQuestId.
            if (_finishResponseQuestId <= 0)
            {
                EventsManager.SendEvent(new FinishQuestEvent().Set(baseQuestId));
                _finishResponseQuestId = baseQuestId;
            }
        }

        /// <summary>
        /// A refused finish request clears the pending-finish guard, as a finished reply does.
        /// </summary>
        public void FinishQuestRefused()
        {
            _finishResponseQuestId = 0;
        }

        public int GetQuestCompletionValue(int questLevelWodId)
        {
            BaseQuestLevelWod baseQuestLevelWod = GetBaseQuestLevelWod_System(questLevelWodId);
            return baseQuestLevelWod != null ? baseQuestLevelWod.CompletingConditionValue : -1;
        }

        /// <summary>
        /// True as soon as the base level stat is above 0.
        /// </summary>
        public bool ShouldRecommendedQuestTextToggle()
        {
            IValueStat baseLevelStat = _statsSystem.GetStatById(QuestSystemHelper.BaseLevelStatWodId);
            return baseLevelStat.Value > 0;
        }

        public int GetRecommendedQuestHintDuration()
        {
            IValueStat baseLevelStat = _statsSystem.GetStatById(QuestSystemHelper.BaseLevelStatWodId);
            if (baseLevelStat.Value <= 0)
            {
                return QuestSystemHelper.DescriptionHintDurationMax;
                
            }
            // The hint shrinks from Max toward Min as the base level grows. For example, Min 2,
            // Max 10 and level 4 give 2 + 8 / 4 = 4, and level 1 gives Max. The cast truncates any
            // fraction.
            return (int)(QuestSystemHelper.DescriptionHintDurationMin + (QuestSystemHelper.DescriptionHintDurationMax - QuestSystemHelper.DescriptionHintDurationMin) / baseLevelStat.Value);
        }

        public int GetRecommendedQuestDescriptionDuration()
        {
            IValueStat baseLevelStat = _statsSystem.GetStatById(QuestSystemHelper.BaseLevelStatWodId);
            if (baseLevelStat.Value <= 0)
            {
                return QuestSystemHelper.DescriptionQuestDurationMax;
            }
            int delta = QuestSystemHelper.DescriptionQuestDurationMax - QuestSystemHelper.DescriptionQuestDurationMin;
            // This duration grows from Min toward Max as the level rises, equal to Max - delta /
            // level. For example, Min 2, Max 10 and level 4 give 10 - 2 = 8, and level 1 gives
            // Min.
            return (int)(QuestSystemHelper.DescriptionQuestDurationMin + delta - delta /baseLevelStat.Value);
        }

	    public bool DoesTaskBelongToQuest(int questLevelWodId, ITask task)
	    {
            if (task == null)
            {
                return false;
            }
	        BaseQuestCharacteristicsWod baseQuestCharacteristicWod = GetBaseQuestCharacteristicWod_System(questLevelWodId);
            if (baseQuestCharacteristicWod != null)
            {
                int completingConditionTargetWodId = baseQuestCharacteristicWod.CompletingCondition.TargetWodId;
                // The checks are tried in this order and short-circuit. A direct item-id match
                // wins first, then research characteristic, building characteristic, and the
                // quest's go-to target.
                if (IsUpgradingBuildingOfLevel(task, completingConditionTargetWodId) ||
                    IsUpgradingResearch(task, completingConditionTargetWodId) ||
                    IsConstructingBuildingOfType(task, completingConditionTargetWodId) ||
                    IsRecruitingUnitsOrTraps(questLevelWodId, task) )
                {
                    return true;
                }
            }
	        return false;
	    }

	    private bool IsRecruitingUnitsOrTraps(int questLevelWodId, ITask task)
        {
            int goToTargetId = GetBaseQuestGoToTargetId(questLevelWodId);
            // Matches when the task's item id equals the quest's go-to target. A quest without a
            // characteristic has target 0, so it matches only a task with item id 0.
            if (goToTargetId == task.WodItemId)
            {
                return true;
            }
            return false;
        }

        private static bool IsConstructingBuildingOfType(ITask task, int completingConditionTargetWodId)
        {
            // Applies only to tasks whose type is exactly "BUILDING". The building's
            // characteristic id must equal the quest's completing condition target.
            if ("BUILDING".Equals(task.Type))
            {
                MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
                IBuildingWod buildingWod = buildingSystem.GetBuildingWod(task.WodItemId);
                if (buildingWod != null && buildingWod.CharacteristicId == completingConditionTargetWodId)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsUpgradingResearch(ITask task, int completingConditionTargetWodId)
        {
            // Applies only to tasks whose type is exactly "RESEARCH". The research characteristic
            // for the task item must equal the quest's completing condition target.
            if ("RESEARCH".Equals(task.Type))
            {
                ResearchSystem researchSystem = Systems.Get<ResearchSystem>();
                ResearchCharacteristicWod researchCharacteristicWod = researchSystem.GetResearchCharacteristics(task.WodItemId);
                if (researchCharacteristicWod != null && researchCharacteristicWod.Id == completingConditionTargetWodId)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsUpgradingBuildingOfLevel(ITask task, int completingConditionTargetWodId)
        {
            // Matches a task whose item id is exactly the completing condition target, with no
            // check of the task's type.
            if (completingConditionTargetWodId == task.WodItemId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first active task, in the task system's order, that belongs to the quest, or
        /// null when none does.
        /// </summary>
        public ITask GetActiveTaskForQuest(int questLevelWodId)
        {
            MillenniumTaskSystem taskSystem = Systems.Get<MillenniumTaskSystem>();
            IList<ITask> activeTasks = taskSystem.GetAllActiveTasks();
            for (int i = 0; i < activeTasks.Count; i++)
            {
                ITask task = activeTasks[i];
                bool doesTaskBelongToQuest = DoesTaskBelongToQuest(questLevelWodId, task);
                if (doesTaskBelongToQuest)
                {
                    return task;
                }
            }
            return null;
        }
    }
}
