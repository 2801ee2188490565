/*
 * Shows one base quest category as a subtitle with the category name above an entry list that
 * holds one parameter set per quest id in that category. Awake caches the base quest handler from
 * QuestsSystem. InitializeData then builds the entry parameters and spawns the title before the
 * list. Each QuestsUpdatedEvent rebuilds the entries and refreshes the title. The widget and its
 * title are hidden whenever the category has no entries.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Promise = ElroRia.Moonshots.Shared.Promise;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class BaseQuestCategoryList : Widget<BaseQuestCategoryListParameters>
    {
        [SerializeField, SlotConstrain(typeof(QuestDetailsSubTitle))]
        protected SlotContent QuestCategoryTitle;

        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent QuestCategoryList;

        private QuestBaseQuestHandler _baseQuestHandler;

        protected override void Awake()
        {
            // The handler is fetched before base.Awake runs; InitializeData, OnInitialized and
            // OnQuestsUpdated all read it.
            _baseQuestHandler = Systems.Get<QuestsSystem>().BaseQuestHandler;

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // The entries are filled in before the list is spawned with these same parameters.
            QuestCategoryList.Parameters.EntriesParameters = GetBaseQuestEntriesParameters();
			string categoryName = _baseQuestHandler.GetQuestCategoryName(Model.CategoryId);
            // Sequence waits for the title to spawn before it starts the list.
            return Promise.Sequence(
	            () => SpawnContentInLayout(QuestCategoryTitle, new StringParameters(categoryName)),
				() => SpawnContentInLayout(QuestCategoryList, QuestCategoryList.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // For example, a category with zero entries hides both the widget and its title, while
            // one or more entries shows both.
            Visible = QuestCategoryList.Parameters.EntriesParameters.Count > 0;
			QuestCategoryTitle.As<QuestDetailsSubTitle>().Visible = QuestCategoryList.Parameters.EntriesParameters.Count > 0;
        }

        private List<object> GetBaseQuestEntriesParameters()
        {
            var baseQuestEntryParametersList = new List<object>();
            // Every entry in the category gets the same category type, which is looked up again
            // for each entry.
            var entryIds = _baseQuestHandler.GetBaseQuestEntryIds(Model.CategoryId);
            for (int i = 0; i < entryIds.Count; i++)
            {
                baseQuestEntryParametersList.Add(new BaseQuestEntryParameters(entryIds[i],
	                _baseQuestHandler.GetBaseQuestCategoryTypeById(Model.CategoryId)));
            }

            return baseQuestEntryParametersList;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            EventsManager.AddListener<QuestsUpdatedEvent>(OnQuestsUpdated);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            EventsManager.RemoveListener<QuestsUpdatedEvent>(OnQuestsUpdated);
        }

        /// <summary>
        /// Rebuilds entries on every quest update. The widget and its title follow the entry
        /// count, as at initialization, so a category that was empty shows its new quest.
        /// </summary>
        private void OnQuestsUpdated(QuestsUpdatedEvent eventData)
        {
            QuestCategoryList.Parameters.EntriesParameters = GetBaseQuestEntriesParameters();
            // The already spawned list is given the fresh parameters through UpdateData.
            QuestCategoryList.As<EntryList>().UpdateData(QuestCategoryList.Parameters);
			var questDetailsSubTitle = QuestCategoryTitle.As<QuestDetailsSubTitle>();
			// The title text is also re-read from the handler on each update.
			questDetailsSubTitle.SetLocalizedText(_baseQuestHandler.GetQuestCategoryName(Model.CategoryId));
	        questDetailsSubTitle.Visible = QuestCategoryList.Parameters.EntriesParameters.Count > 0;
	        Visible = QuestCategoryList.Parameters.EntriesParameters.Count > 0;
			
        }
    }

    public class BaseQuestCategoryListParameters : WidgetParameters
    {
        /// <summary>
        /// Set to 0 by the parameterless constructor.
        /// </summary>
        public int CategoryId;

        public BaseQuestCategoryListParameters(int categoryId)
        {
            CategoryId = categoryId;
        }

        public BaseQuestCategoryListParameters()
        {
            CategoryId = 0;
        }
    }
}
