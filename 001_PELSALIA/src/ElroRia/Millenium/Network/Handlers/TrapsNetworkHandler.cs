/*
 * Forwards trap construction, cancellation, time-skip and destruction requests to the server. Each
 * event becomes one command, and the event's fields are copied in without checks; no reply is
 * handled here.
 */
using ElroRia.Millenium.Units.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Network.Commands;
using Assets.ElroRia.Millenium.Scripts.Network.Commands;

namespace ElroRia.Millenium.Network.Handlers {
	public class TrapsNetworkHandler : NetworkHandler {

		#region Listeners

		/// <summary>
		/// Handles the listener's setup.
		/// </summary>
		public override void AddListeners() {
			this.Listeners()
				.Add<TrapsConstructionEvent>(OnTrapsConstructionEvent)
				.Add<TrapsConstructionCancelEvent>(OnTrapsConstructionCancelEvent)
				.Add<TrapsConstructionTimeSkipEvent>(OnTrapsConstructionTimeSkipEvent)
				.Add<TrapsDestroyEvent>(OnTrapsDestroyEvent)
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

		private void OnTrapsConstructionEvent(TrapsConstructionEvent eventData) {

			// IsInstant travels with the trap list, so instant and timed construction use the same
			// command.
			SendCommand(new TrapsConstructionCommand(eventData.TrapsToConstruct, eventData.IsInstant));
		}

		private void OnTrapsConstructionCancelEvent(TrapsConstructionCancelEvent eventData) {

			SendCommand(new TrapsConstructionCancelCommand(eventData.TaskId));
		}

		private void OnTrapsConstructionTimeSkipEvent(TrapsConstructionTimeSkipEvent eventData) {
			
			// The task id names the construction to skip. Consumables, UseHardCurrency and
			// BuyAndUse are passed through as given.
			SendCommand(new TrapsConstructionTimeSkipCommand(eventData.TaskId, eventData.Consumables, eventData.UseHardCurrency, eventData.BuyAndUse));
		}

		private void OnTrapsDestroyEvent(TrapsDestroyEvent eventData) {

			SendCommand(new TrapsDestroyCommand(eventData.TrapsToDestroy));
		}
		
		#endregion
	}
}
