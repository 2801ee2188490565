/*
 * Shows the daily quest panel: a progress header above a list that has one entry for each active
 * daily quest id. The entries are built from the quests system at initialization. They are rebuilt
 * on each QuestsUpdatedEvent while listeners are registered.
 */
namespace ElroRia.Millenium.Quest.Widgets
{
	using ElroRia.Millenium.Quest.Events;
	using System.Collections.Generic;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;

	public class DailyQuestContent : Widget<WidgetParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(DailyQuestProgressContent))]
		protected DailyQuestProgressSlotContent DailyQuestProgress;

		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent DailyQuestTasks;
		
		protected override IPromise InitializeData()
		{
			// The entries must be set before the spawn below, because the list slot is spawned
			// with these parameters.
			DailyQuestTasks.Parameters.EntriesParameters = GetEntryParameters();

			// Promise.Sequence runs the two spawns in the order given: the progress header first,
			// then the task list.
			return Promise.Sequence(
				() =>
				{
					return SpawnContentInLayout(DailyQuestProgress, DailyQuestProgress.Parameters);
				},
				() =>
				{
					return SpawnContentInLayout(DailyQuestTasks, DailyQuestTasks.Parameters);
				});
		}
		
		void OnQuestsUpdatedEvent(QuestsUpdatedEvent eventData)
		{
			DailyQuestTasks.Parameters.EntriesParameters = GetEntryParameters();
			// UpdateData pushes the rebuilt entries into the list spawned in InitializeData, so
			// this handler expects that spawn to have happened.
			DailyQuestTasks.As<EntryList>().UpdateData(DailyQuestTasks.Parameters);
		}

		private List<object> GetEntryParameters()
		{
			// Each id becomes a DailyQuestTaskParameters with only its id set, e.g. ids [4, 9]
			// give two entries in that order; no ids give an empty list.
			var dailyQuestIds = Systems.Get<QuestsSystem>().DailyQuestHandler.GetActiveDailyQuestIds();
			var entryParameters = new List<object>();

			for(var i = 0; i < dailyQuestIds.Count; i++)
			{
				entryParameters.Add(new DailyQuestTaskParameters()
				{
					DailyQuestId = dailyQuestIds[i]
				});
			}

			return entryParameters;
		}

		protected override void AddListeners()
		{
			base.AddListeners();

			// RemoveListeners removes this same method group, so the two must stay matched.
			EventsManager.AddListener<QuestsUpdatedEvent>(OnQuestsUpdatedEvent);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();

			EventsManager.RemoveListener<QuestsUpdatedEvent>(OnQuestsUpdatedEvent);
		}
	}
}
