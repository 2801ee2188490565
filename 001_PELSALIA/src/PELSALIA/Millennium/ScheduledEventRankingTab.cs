/*
 * Displays the leaderboard for one scheduled event as a list of position, name and points rows. On
 * each initialization it asks the server for the first page and immediately fills the list from
 * whatever ranking the events system already holds. It later rebuilds the rows whenever a ranking
 * update event for the same event id arrives. GetRankingParameters turns either the player or the
 * alliance standings into row parameters, depending on the event type. The list's padding and
 * spacing are set when initialization finishes and reset on disposal.
 */
namespace PELSALIA.Millennium
{
	using System.Collections.Generic;
	using UnityEngine;
	using ElroRia.Moonshots.Shared;
	using Com.Elroria.Millennium.Protobuf.Events;

	public class ScheduledEventRankingTab : TabWidget<ScheduledEventScreenParameters>
	{
		private const int PAGE_SIZE = 100;

		[SerializeField] [SlotConstrain(typeof(ScheduledEventRankingHeader))]
		protected SlotContent RankHeader;

		[SerializeField] [SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent RankEntries;

		//NOTE: for pagination
		private int _offset;

		private ScheduledEventsSystem _scheduledEventsSystem;

		protected override void Awake()
		{
			_scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData()
		{

			// Pagination restarts from the first page every time the tab is initialized.
			_offset = 0;

			// Nothing here waits for a reply. The rows come from the cached ranking now and are
			// replaced when OnServerScheduledEventRankingUpdatedEvent fires for this event.
			EventsManager.SendEvent(new GetScheduledEventRankingEvent().Set(Model.ScheduledEvent.Id.Id, _offset, PAGE_SIZE));
			RankEntries.Parameters.EntriesParameters = GetRankingParameters(_scheduledEventsSystem.GetEventRanking(Model.ScheduledEvent.Id.Id));

			return Promise.Sequence(
				() => base.InitializeData(),
				() => SpawnContentInLayout(RankHeader, new ScheduledEventEntryParameters().Set(Model.ScheduledEvent)),
				() => SpawnContentInLayout(RankEntries, RankEntries.Parameters)
			);
		}

		public override void OnInitialized()
		{
			RankEntries.As<EntryList>().SetBottomPadding(50);
			RankEntries.As<EntryList>().SetSpacing(10);
			base.OnInitialized();
		}

		public override void Dispose()
		{
			// Puts padding and spacing back to zero, undoing what OnInitialized set on the shared
			// list widget.
			RankEntries.As<EntryList>().SetBottomPadding(0);
			RankEntries.As<EntryList>().SetSpacing(0);
			base.Dispose();
		}

		private List<object> GetRankingParameters(ScheduledEventRanking ranking)
		{
			var parameters = new List<object>();
			// A null ranking, such as when nothing is cached yet, yields an empty row list instead
			// of an exception.
			if (ranking != null)
			{
				var eventCharasteristics = _scheduledEventsSystem.GetEventCharacteristics(Model.ScheduledEvent.Id.EventCharacteristicWodId);
				// Event types other than Solo and Alliance produce no rows.
				if (eventCharasteristics.EventType == EventCharacteristicsType.Solo)
				{
					for (var i = 0; i < ranking.PlayersInRanking.Count; i++)
					{
						var player = ranking.PlayersInRanking[i];
						parameters.Add(new ScheduledEventRankingEntryParameters().Set(player.Position, player.Player.Name, player.TotalPoints.ToQuantityStringFull()));
					}
				}
				else if (eventCharasteristics.EventType == EventCharacteristicsType.Alliance)
				{
					for (var i = 0; i < ranking.AlliancesInRanking.Count; i++)
					{
						var alliance = ranking.AlliancesInRanking[i];
						parameters.Add(new ScheduledEventRankingEntryParameters().Set(alliance.Position, alliance.Alliance.AllianceName, alliance.TotalPoints.ToQuantityStringFull()));
					}
				}
			}

			return parameters;
		}

		private void OnServerScheduledEventRankingUpdatedEvent(ServerScheduledEventRankingUpdatedEvent eventData)
		{
			// Updates for other event ids are ignored. For a matching id, the whole row list is
			// rebuilt from the new ranking and pushed to the existing list widget instead of being
			// merged.
			if (eventData.EventId.Id == Model.ScheduledEvent.Id.Id)
			{
				RankEntries.Parameters.EntriesParameters = GetRankingParameters(eventData.Ranking);
				RankEntries.As<EntryList>().UpdateData(RankEntries.Parameters);
			}
		}

		protected override void AddListeners()
		{
			// Bind to Model, Events, Signals, etc.
			this.Listeners().Add<ServerScheduledEventRankingUpdatedEvent>(OnServerScheduledEventRankingUpdatedEvent);
		}

		protected override void RemoveListeners()
		{
			// Remove all listeners
			this.Listeners().RemoveAll();
		}
	}
}
