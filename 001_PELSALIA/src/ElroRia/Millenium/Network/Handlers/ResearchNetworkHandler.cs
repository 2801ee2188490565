using ElroRia.Millenium.Research.Commands;
using ElroRia.Millenium.Research.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Network.Commands;

namespace ElroRia.Millenium.Network.Handlers {
	/// <summary>
	/// Handles all network events pertaining Research.
	/// </summary>
	public class ResearchNetworkHandler : NetworkHandler {

		#region Listeners

		/// <summary>
		/// Handles the listener's setup.
		/// </summary>
		public override void AddListeners() {
			// Includes a cheat event, so this handler also forwards developer requests.
			this.Listeners()
				.Add<ResearchStartRequestEvent>(OnResearchStartRequest)
			    .Add<ResearchTimeSkipRequestEvent>(OnResearchTimeSkipRequest)
				.Add<ResearchCancelRequestEvent>(OnResearchCancelRequest)
				.Add<ResearchQueryEvent>(OnResearchQueryEvent)
				.Add<ResearchToLevelCheatEvent>(OnResearchToLevelCheatEvent)
				;
		}

		/// <summary>
		/// Handles the listeners cleanup.
		/// </summary>
		public override void RemoveListeners() {
			this.Listeners().RemoveAll();
		}
		
		#endregion
		#region Handler
		
		/// <summary>
		/// Handler for digesting <see cref="ResearchStartRequestEvent"/>s.
		/// </summary>
		/// <param name="eventData">Event to consume.</param>
		private void OnResearchStartRequest(ResearchStartRequestEvent eventData) {
			this.SendCommand(new ResearchStartCommand(eventData.CharacteristicId, eventData.IsInstant));
		}

		/// <summary>
		/// Handler for digesting <see cref="ResearchCancelRequestEvent"/>s.
		/// </summary>
		/// <param name="eventData">Event to consume.</param>
		private void OnResearchCancelRequest(ResearchCancelRequestEvent eventData) {
			this.SendCommand(new ResearchCancelCommand(eventData.TaskId));
		}
		
		/// <summary>
		/// Handler for digesting <see cref="ResearchTimeSkipRequestEvent"/>s.
		/// </summary>
		/// <param name="eventData">Event to consume.</param>
		private void OnResearchTimeSkipRequest(ResearchTimeSkipRequestEvent eventData) {
			this.SendCommand(new ResearchTimeSkipCommand(eventData.TaskId, eventData.Consumables, eventData.UseHardCurrency, eventData.PurchaseAndUse));
		}

		/// <summary>
		/// Handler for digesting <see cref="ResearchQueryEvent"/>s.
		/// </summary>
		/// <param name="eventData">Event to consume.</param>
		private void OnResearchQueryEvent(ResearchQueryEvent eventData) {
			// A research query does not use a research-specific command: it requests the whole
			// player base through the player profile.
			this.SendCommand(new PlayerBaseQueryCommand(PlayerProfile));
		}
		
		/// <summary>
		/// Handler for digesting <see cref="ResearchToLevelCheatEvent"/>s.
		/// </summary>
		/// <param name="eventData">Event to consume.</param>
		private void OnResearchToLevelCheatEvent(ResearchToLevelCheatEvent eventData) {
			this.SendCommand(new ResearchToLevelCheatCommand(eventData.CharacteristicWodId, eventData.Level));
		}

		#endregion
	}
}
