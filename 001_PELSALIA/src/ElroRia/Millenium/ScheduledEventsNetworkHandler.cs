/*
 * Turns scheduled-event requests into server commands: the event list, first-session data,
 * history, rankings and a score cheat. Both ranking events build the same
 * ScheduledEventRankingCommand from Id, Offset and Limit. The only difference is the final flag,
 * which is false for GetScheduledEventRankingEvent and true for
 * GetScheduledEventMemberRankingEvent.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network;

namespace ElroRia.Millenium {
	public class ScheduledEventsNetworkHandler : NetworkHandler {

		#region Listeners

		public override void AddListeners() {
			this.Listeners()
				.Add<GetScheduledEventsEvent>(OnGetScheduledEventsEvent)
				.Add<GetScheduledEventRankingEvent>(OnGetScheduledEventRankingEvent)
				.Add<GetScheduledEventMemberRankingEvent>(OnGetScheduledEventMemberRankingEvent)
				.Add<GetScheduledEventHistoryEvent>(OnGetScheduledEventHistoryEvent)
				.Add<AddEventScoreCheatEvent>(OnAddEventScoreCheatEvent)
				.Add<QueryScheduledEventsFirstSessionEvent>(OnQueryScheduledEventsFirstSessionEvent)
				;
		}

		public override void RemoveListeners() {
			this.Listeners().RemoveAll();
		}
		
		#endregion
		#region Handler
		
		private void OnGetScheduledEventsEvent(GetScheduledEventsEvent eventData) {
			this.SendCommand(new ScheduledEventsQueryCommand());
		}
		
		private void OnGetScheduledEventRankingEvent(GetScheduledEventRankingEvent eventData) {
			// Id, Offset and Limit are copied straight from the event. The false flag marks this
			// as the non-member ranking.
			this.SendCommand(new ScheduledEventRankingCommand(eventData.Id, eventData.Offset, eventData.Limit, false));
		}

		private void OnGetScheduledEventMemberRankingEvent(GetScheduledEventMemberRankingEvent eventData) {
			// This is the same command as the overall ranking, and only the true flag marks a
			// member-ranking request. Swapping the two literals would swap which ranking each
			// event asks for.
			this.SendCommand(new ScheduledEventRankingCommand(eventData.Id, eventData.Offset, eventData.Limit, true));
		}

		private void OnGetScheduledEventHistoryEvent(GetScheduledEventHistoryEvent eventData) {
			this.SendCommand(new ScheduledEventHistoryQueryCommand());
		}
		
		private void OnAddEventScoreCheatEvent(AddEventScoreCheatEvent eventData) {
			// The event's characteristic id and score amount are forwarded unchanged.
			this.SendCommand(new AddEventScoreCheatCommand(eventData.EventCharacteristicWodId, eventData.ScoreToAdd));
		}

		private void OnQueryScheduledEventsFirstSessionEvent(QueryScheduledEventsFirstSessionEvent eventData) {
			// Takes nothing from the event. The command is built with no arguments.
			this.SendCommand(new ScheduledEventsFirstSessionQueryCommand());
		}

		#endregion
	}
}
