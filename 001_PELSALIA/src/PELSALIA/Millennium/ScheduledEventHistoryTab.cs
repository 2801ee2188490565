/*
 * Builds the list for a tab of finished scheduled events. Rows are described by two parallel lists
 * on Entries.Parameters, one parameter object and one prefab per row. UpdateEntries clears and
 * refills them from _pastEvents, and each handler that changes the data then calls UpdateData.
 * InitializeData shows the events cached by ScheduledEventsSystem while requesting fresh history;
 * server events replace the history or, for the expanded event, its ranking. One event at a time
 * can be expanded from its first ten ranking rows to its full ranking.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Millenium.Localization;
using ElroRia.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.Balancing.Metadata;

namespace PELSALIA.Millennium
{
  	public class ScheduledEventHistoryTab : TabWidget<ScreenWithTabsParameters>
	{
		[SerializeField, SlotConstrain(typeof(EntryList))] 
		protected EntryListSlotContent Entries;
		
		[SerializeField]  
		private Widget _rankingHeader;
		[SerializeField] 
		private Widget _textEntry;
		[SerializeField] 
		private Widget _historyRankingEntry;
		[SerializeField] 
		private Widget _buttonEntry;
		[SerializeField] 
		private Widget _historyHeaderEntry;
		[SerializeField] 
		private Widget _paddingEntry;
		
		[SerializeField]  
		private LocalizationKey _rewardDialogMsgKey;
		[SerializeField]  
		private LocalizationKey _top100Key;
		[SerializeField]  
		private LocalizationKey _showLessKey;
		[SerializeField]  
		private LocalizationKey _noRankingHistoryKey;
		[SerializeField]  
		private LocalizationKey _rewardDialogTitleKey;
		
		[SerializeField] 
		private ScheduledEventTextEntryParameters _defaultTextEntryParameters;

		private ScheduledEventsSystem _scheduledEventsSystem;
		private MillenniumLocalizationSystem _localizationSystem;
		
		private List<ScheduledEventHistory> _pastEvents;
		/// <summary>
		/// Id of the single event shown with its full ranking; set to EVENT_ID_NONE when collapsing
		/// and on Dispose.
		/// </summary>
		private long _expandedEventId;

		/// <summary>
		/// Rows requested in the first ranking page when expanding an event.
		/// </summary>
		private const int PAGE_SIZE = 100;
		/// <summary>
		/// Collapsed events list at most this many ranking rows; events with at least this many get
		/// the expand button.
		/// </summary>
		private const int HISTORY_MAX_COUNT = 10;
		private const long EVENT_ID_NONE = -1;
		
		[SerializeField] 
		private float _paddingEntryPreferredHeight = 40f;

		#region TabWidget

		protected override void Awake()
		{
			_scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
			_localizationSystem = Systems.Get<MillenniumLocalizationSystem>();

			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			// The cached list is shown at once; OnServerScheduledEventHistoryUpdatedEvent replaces
			// it whenever that event arrives.
			_pastEvents = _scheduledEventsSystem.GetPastEvents();
			EventsManager.SendEvent(new GetScheduledEventHistoryEvent());
			UpdateEntries();
			
			return Promise.Sequence(
				()=> base.InitializeData(),
				() => SpawnContentInLayout(Entries, Entries.Parameters));
		}

		public override void OnInitialized()
		{
			Entries.As<EntryList>().SetSpacing(10);
			base.OnInitialized();
		}

		public override void Dispose()
		{
			_pastEvents = null;
			_expandedEventId = EVENT_ID_NONE;
			// Undoes the spacing set in OnInitialized.
			Entries.As<EntryList>().SetSpacing(0);
			base.Dispose();
		}

		protected override void AddListeners()
		{
			this.Listeners()
				.Add<ServerScheduledEventHistoryUpdatedEvent>(OnServerScheduledEventHistoryUpdatedEvent)
				.Add<ServerScheduledEventRankingUpdatedEvent>(OnServerScheduledEventRankingUpdatedEvent);
		}

		protected override void RemoveListeners()
		{
			this.Listeners().RemoveAll();
		}

		private void OnServerScheduledEventHistoryUpdatedEvent(ServerScheduledEventHistoryUpdatedEvent eventData)
		{
			// The whole history is swapped, but _expandedEventId is kept, so an event with the
			// same id stays expanded.
			_pastEvents = eventData.PastEvents;
			UpdateEntries();
			Entries.As<EntryList>().UpdateData(Entries.Parameters);
		}
		
		private void OnServerScheduledEventRankingUpdatedEvent(ServerScheduledEventRankingUpdatedEvent eventData)
		{
			// Rankings for any event other than the expanded one are ignored. The ranking is
			// written into the stored history so later rebuilds keep it.
			if (eventData.EventId.Id == _expandedEventId)
			{
				ScheduledEventHistory pastEvent = _pastEvents.Find((ScheduledEventHistory history) => history.Event.Id.Id == _expandedEventId);
				if (pastEvent != null)
				{
					pastEvent.Ranking = eventData.Ranking;
					UpdateEntries();
					Entries.As<EntryList>().UpdateData(Entries.Parameters);
				}
			}
		}
		#endregion

		#region Private Methods

		private void UpdateEntries()
		{
			// Both lists are cleared and appended together, so the row at each index pairs its
			// parameters with its prefab.
			Entries.Parameters.EntriesParameters.Clear();
			Entries.Parameters.EntryPrefabs.Clear();

			for (int index = 0; index < _pastEvents.Count; index++)
			{
				ScheduledEvent scheduledEvent = _pastEvents[index].Event;
				EventCharacteristicsWod eventCharacteristics = _scheduledEventsSystem.GetEventCharacteristics(scheduledEvent.Id.EventCharacteristicWodId);
				
				// Events without characteristics and Personal events get no rows. Each shown event
				// gets a header, then either a ranking header with rows and maybe a button or a
				// "no ranking" text, then padding.
				if (eventCharacteristics != null && eventCharacteristics.EventType != EventCharacteristicsType.Personal)
				{
					AddHistoryHeaderEntry(scheduledEvent);

					int rankingCount = InRankingCount(_pastEvents[index]);
					
					if (rankingCount > 0)
					{
						AddRankingHeader(scheduledEvent);
						AddRankingEntries(scheduledEvent, _pastEvents[index].Ranking);
						
						// Example: 10 ranked rows show the button and 9 do not; the label is
						// _showLessKey for the expanded event and _top100Key otherwise.
						if(rankingCount >= HISTORY_MAX_COUNT)
						{
							// Copied into a local declared inside the loop, so each button's
							// lambda toggles its own event.
							long currentEventId = scheduledEvent.Id.Id;
							AddButtonEntry(() => ExpandCollapseEntry(currentEventId),
								_expandedEventId == currentEventId ? _showLessKey : _top100Key);
						}
					}
					else
					{
						AddTextEntry(_localizationSystem.Text(_noRankingHistoryKey), _defaultTextEntryParameters);
					}

					AddPaddingEntry();
				}
			}
		}
		
		private void ExpandCollapseEntry(long eventId)
		{
			// Clicking the expanded event collapses it; clicking another event moves the expansion
			// there and collapses the previous one.
			_expandedEventId = _expandedEventId == eventId ? EVENT_ID_NONE : eventId;

			ScheduledEventHistory expandedHistory = _pastEvents.Find((ScheduledEventHistory history) => history.Event.Id.Id == _expandedEventId);
			// Rebuilds locally when collapsing or when more than 10 rows are already held.
			// Otherwise it requests the first page, and the ranking handler rebuilds when the
			// reply arrives. Example: with exactly 10 rows held, the request is sent and the list
			// stays unchanged until then.
			if (_expandedEventId == EVENT_ID_NONE || InRankingCount(expandedHistory) > HISTORY_MAX_COUNT)
			{
				UpdateEntries();
				Entries.As<EntryList>().UpdateData(Entries.Parameters);
				return;
			}

			EventsManager.SendEvent(new GetScheduledEventRankingEvent().Set(eventId, 0, PAGE_SIZE));
		}
		
		/// <summary>
		/// Returns the larger of the player and alliance counts, counting a null history, ranking
		/// or list as 0; for example, 12 players and no alliances give 12.
		/// </summary>
		private int InRankingCount(ScheduledEventHistory scheduledEventHistory)
		{
			int scheduledEventsInRankingCount = 0;
			ScheduledEventRanking ranking = scheduledEventHistory?.Ranking;
			if (ranking != null)
			{
				int playersInRankingCount = ranking.PlayersInRanking != null ? ranking.PlayersInRanking.Count : 0;
				int alliancesInRankingCount = ranking.AlliancesInRanking != null ? ranking.AlliancesInRanking.Count : 0;

				scheduledEventsInRankingCount = Math.Max(playersInRankingCount, alliancesInRankingCount);
			}

			return scheduledEventsInRankingCount;
		}

		private void AddTextEntry(string localizedText, ScheduledEventTextEntryParameters textEntryParameters)
		{
			// The text is set on the Clone result, leaving the serialized default untouched for
			// the next event.
			ScheduledEventTextEntryParameters clone = (ScheduledEventTextEntryParameters)textEntryParameters.Clone();
			clone.LocalizedText = localizedText;
			
			Entries.Parameters.EntriesParameters.Add(clone);
			Entries.Parameters.EntryPrefabs.Add(_textEntry);
		}
		
		private void AddHistoryHeaderEntry(ScheduledEvent scheduledEvent)
		{
			Entries.Parameters.EntriesParameters.Add(new ScheduledEventWidgetParameters().Set(scheduledEvent));
			Entries.Parameters.EntryPrefabs.Add(_historyHeaderEntry);
		}

		private void AddPaddingEntry()
		{
			Entries.Parameters.EntriesParameters.Add(new PaddingEntryParameters()
			{
				PreferredHeight = _paddingEntryPreferredHeight
			});
			Entries.Parameters.EntryPrefabs.Add(_paddingEntry);
		}

		private void AddRankingHeader(ScheduledEvent scheduledEvent)
		{
			Entries.Parameters.EntriesParameters.Add(new ScheduledEventEntryParameters().Set(scheduledEvent));
			Entries.Parameters.EntryPrefabs.Add(_rankingHeader);
		}
		
		private void AddRankingEntries(ScheduledEvent scheduledEvent, ScheduledEventRanking ranking)
		{
			if (ranking != null)
			{
				EventCharacteristicsWod eventCharacteristics = _scheduledEventsSystem.GetEventCharacteristics(scheduledEvent.Id.EventCharacteristicWodId);
				// Not null-checked here; UpdateEntries calls this only after its own non-null
				// check on the same id. Solo events list players, Alliance events list alliances,
				// and any other type adds no rows.
				if (eventCharacteristics.EventType == EventCharacteristicsType.Solo)
				{
					// Stops after HISTORY_MAX_COUNT rows unless this event is the expanded one.
					for (int j = 0; j < ranking.PlayersInRanking.Count && (scheduledEvent.Id.Id == _expandedEventId || j < HISTORY_MAX_COUNT); j++)
					{
						RankingPlayer rankingPlayer = ranking.PlayersInRanking[j];
						AddRankingEntry(scheduledEvent, rankingPlayer.Position, rankingPlayer.Player.Name, rankingPlayer.TotalPoints.ToQuantityStringFull());
					}
				}
				else if (eventCharacteristics.EventType == EventCharacteristicsType.Alliance)
				{
					for (int i = 0; i < ranking.AlliancesInRanking.Count && (scheduledEvent.Id.Id == _expandedEventId || i < HISTORY_MAX_COUNT); i++)
					{
						RankingAlliance rankingAlliance = ranking.AlliancesInRanking[i];
						AddRankingEntry(scheduledEvent, rankingAlliance.Position, rankingAlliance.Alliance.AllianceName, rankingAlliance.TotalPoints.ToQuantityStringFull());
					}
				}
			}
		}
		
		private void AddRankingEntry(ScheduledEvent scheduledEvent, int position, string rankingName, string totalPoints)
		{
			// Rewards are looked up by event characteristics and final position; with no reward
			// table the row gets an empty list.
			ScheduledEventRankingRewardWod rankingsRewards = _scheduledEventsSystem.GetRankingRewards(scheduledEvent.Id.EventCharacteristicWodId, position);
			List<QuantityItemWod> rankingRewards = rankingsRewards != null
				? _scheduledEventsSystem.Helper.GetRankingRewards(rankingsRewards)
				: new List<QuantityItemWod>(0);
			
			// The row's button opens a dialog with the same reward list the row displays, captured
			// for this call.
			Entries.Parameters.EntriesParameters.Add(new ScheduledEventHistoryRankingEntryParameters
			{
				Position = position,
				Name = rankingName,
				TotalPoints = totalPoints,
				Action = () =>
				{
					_scheduledEventsSystem.Helper.ShowPlainRewardsDialog(scheduledEvent, _rewardDialogTitleKey.Text(),
						_rewardDialogMsgKey.Text(), rankingRewards);
				},
				Rewards = rankingRewards
			});

			Entries.Parameters.EntryPrefabs.Add(_historyRankingEntry);
		}

		private void AddButtonEntry(Action action, LocalizationKey localizationKey)
		{
			Entries.Parameters.EntriesParameters.Add(new ScheduledEventButtonEntryParameters()
			{
				Action = action,
				LocalizationKey = localizationKey,
			});
			Entries.Parameters.EntryPrefabs.Add(_buttonEntry);
		}
		

		#endregion
	}
}
