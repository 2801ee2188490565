/*
 * Full-screen form of the daily quest view: a title bar, the progress header and a task list built
 * from the active daily quest ids. It builds and refreshes the entries on QuestsUpdatedEvent the
 * same way as DailyQuestContent, but starts all three spawns together with Promise.All.
 */
namespace ElroRia.Millenium.Quest.Widgets
{
	using ElroRia.Millenium.UI.Widgets.Screens;
	using ElroRia.Millenium.Quest.Events;
	using System.Collections.Generic;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;
	
	public class DailyQuestScreen : ScreenWidget<ScreenParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(ScreenTitleBar))]
		protected StringSlotContent ScreenTitleBar;

		[SerializeField]
		[SlotConstrain(typeof(DailyQuestProgressContent))]
		protected DailyQuestProgressSlotContent DailyQuestProgress;

		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent DailyQuestTasks;

		protected override IPromise InitializeData()
		{
			// Must come before the spawn below, which gives these parameters to the list.
			DailyQuestTasks.Parameters.EntriesParameters = GetEntryParameters();

			// The three spawns start together, and the returned promise combines them.
			return Promise.All(
				SpawnContentInLayout(ScreenTitleBar, ScreenTitleBar.Parameters),
				SpawnContentInLayout(DailyQuestProgress, DailyQuestProgress.Parameters),
				SpawnContentInLayout(DailyQuestTasks, DailyQuestTasks.Parameters));
		}

		private List<object> GetEntryParameters()
		{
			// One DailyQuestTaskParameters for each active id, in the order returned; no ids give
			// an empty list.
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

		void OnQuestsUpdatedEvent(QuestsUpdatedEvent eventData)
		{
			DailyQuestTasks.Parameters.EntriesParameters = GetEntryParameters();
			// Pushes the rebuilt entries into the list spawned in InitializeData.
			DailyQuestTasks.As<EntryList>().UpdateData(DailyQuestTasks.Parameters);
		}
		
		protected override void AddListeners()
		{
			base.AddListeners();

			EventsManager.AddListener<QuestsUpdatedEvent>(OnQuestsUpdatedEvent);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();

			// Removes the same method group that AddListeners added.
			EventsManager.RemoveListener<QuestsUpdatedEvent>(OnQuestsUpdatedEvent);
		}
	}
}
