/*
 * Turns quest, mission and special-chest events into server commands, building each command from
 * the event's fields and passing it to SendCommand. The listeners are registered together in
 * AddListeners and removed together by RemoveListeners. A successful login also triggers a quest
 * query, so quest data is requested without any explicit query event. Only the finish-quest path
 * acts on the command's outcome, and only when it fails.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Network.Commands.Quest;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Events;

namespace ElroRia.Millenium.Network.Handlers {
	public class QuestNetworkHandler : NetworkHandler {

		#region Listeners
		
		public override void AddListeners() {
			// Each event type maps to one handler. RemoveListeners drops them all at once, so a
			// new handler added here needs no matching removal line.
			this.Listeners()
				.Add<LoginSuccessEvent>(OnLoginSuccessEvent)
				.Add<FinishQuestEvent>(OnFinishQuestEvent)
				.Add<CollectDailyQuestLootboxEvent>(OnCollectDailyQuestLootboxEvent)
				.Add<MissionsQueryEvent>(OnMissionsQueryEvent)
				.Add<CollectMissionEvent>(OnCollectMissionEvent)
				.Add<OpenMissionsQueryEvent>(OnOpenMissionsQueryEvent)
				.Add<StartMissionQueryEvent>(OnStartMissionQueryEvent)
				.Add<RefreshMissionTypeEvent>(OnRefreshMissionTypeEvent)
				.Add<MissionTimeSkipEvent>(OnMissionTimeSkipEvent)
				.Add<QueryQuestEvent>(OnQuestQueryEvent)
				.Add<SpecialChestQueryEvent>(OnSpecialChestQueryEvent)
				.Add<CompleteMissionEvent>(OnMissionCompleteEvent)
				.Add<SpecialChestCollectEvent>(OnSpecialChestCollectEvent)
				;
		}

		public override void RemoveListeners() {
			this.Listeners().RemoveAll();
		}
		#endregion

		#region Handler
		private void OnLoginSuccessEvent(LoginSuccessEvent eventData) {
			// Passes false where QueryQuestEvent would supply IgnoreUnchanged, so the query sent
			// on login never sets that option.
			this.SendCommand(new QuestQueryCommand(false));
		}

		private void OnFinishQuestEvent(FinishQuestEvent eventData) {
			// The success callback is empty. If the command is rejected, the failure callback
			// tells the quest system's BaseQuestHandler that finishing the quest was refused.
			this.SendCommand(new FinishQuestCommand(eventData.QuestId)).Then(() => { }, e => Systems.Get<QuestsSystem>().BaseQuestHandler.FinishQuestRefused());
		}

		private void OnQuestQueryEvent(QueryQuestEvent eventData) {
			// Unlike the login path, the sender of QueryQuestEvent decides the IgnoreUnchanged
			// flag.
			this.SendCommand(new QuestQueryCommand(eventData.IgnoreUnchanged));
		}

		private void OnSpecialChestQueryEvent(SpecialChestQueryEvent eventData) {
			this.SendCommand(new SpecialChestQueryCommand());
		}

		private void OnSpecialChestCollectEvent(SpecialChestCollectEvent eventData) {
			this.SendCommand(new SpecialChestCollectCommand(eventData.SpecialChestIds));
		}

		private void OnCollectDailyQuestLootboxEvent(CollectDailyQuestLootboxEvent eventData) {
			this.SendCommand(new CollectDailyQuestLootboxCommand());
		}

		#region Missions Handler
		
		private void OnMissionsQueryEvent(MissionsQueryEvent eventData) {
			this.SendCommand(new MissionsQueryCommand(eventData.Type));
		}
		
		private void OnStartMissionQueryEvent(StartMissionQueryEvent eventData) {
			this.SendCommand(new StartMissionQueryCommand(eventData.MissionId));
		}
		
		private void OnOpenMissionsQueryEvent(OpenMissionsQueryEvent eventData) {
			this.SendCommand(new OpenMissionsQueryCommand());
		}
		
		private void OnCollectMissionEvent(CollectMissionEvent eventData) {
			this.SendCommand(new CollectMissionCommand(eventData.MissionId));
		}
		
		private void OnRefreshMissionTypeEvent(RefreshMissionTypeEvent eventData) {
			// The consumable id and the PurchaseAndUse flag are forwarded exactly as the event
			// holds them. Nothing is checked here.
			this.SendCommand(new RefreshMissionTypeCommand(eventData.Type, eventData.ConsumableWodId, eventData.PurchaseAndUse));
		}
		
		private void OnMissionTimeSkipEvent(MissionTimeSkipEvent eventData) {
			// All four fields go through unchanged, so the choice between consumables and hard
			// currency is made before this event is raised.
			this.SendCommand(
				new MissionTimeSkipCommand(eventData.Id, eventData.NeededConsumables, eventData.UseHardCurrency,
						eventData.PurchaseAndUse));
		}

		private void OnMissionCompleteEvent(CompleteMissionEvent eventData) {
			this.SendCommand(new CompleteMissionCommand(eventData.MissionId));
		}
		
		#endregion
		
		#endregion
	}
}
