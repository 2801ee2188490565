/*
 * Sends prospecting requests to the server: vein scans, deep scans, scan-info queries, and
 * revealing a scanned object on a map tile. Scan info is requested both at login and on demand,
 * using the same command. The reveal request takes its base id and probe from shared systems when
 * it is sent, not from the event.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.Prospecting;

namespace ElroRia.Millenium.Network {
	public class ProspectingNetworkHandler : NetworkHandler {

		#region Listeners
		
		public override void AddListeners() {
			this.Listeners()
			    .Add<LoginSuccessEvent>(OnLoginSuccessEvent)
			    .Add<RevealScannedObjectEvent>(OnRevealScannedObjectEvent)
			    .Add<ScanVeinsEvent>(OnScanVeinsEvent)
				.Add<ScanInfoQueryEvent>(OnScanInfoQueryEvent)
			    .Add<DeepScanEvent>(OnDeepScanEvent)
			    ;
		}

		public override void RemoveListeners() {
			this.Listeners().RemoveAll();
		}

		#endregion

		#region Handler

		/// <summary>
		/// Each login asks for the scan's timers and cost, without which the prospecting panel's
		/// scan button stays disabled.
		/// </summary>
		private void OnLoginSuccessEvent(LoginSuccessEvent eventData) {
			this.SendCommand(new ScanInfoQueryCommand());
		}

		private void OnRevealScannedObjectEvent(RevealScannedObjectEvent eventData) {

			var tilePosition = eventData.TilePosition;

			// BaseId and SelectedProbe are read when the event arrives, so the command carries
			// whichever probe is selected at that moment. The event supplies only the tile.
			this.SendCommand(new RevealScannedObjectCommand(
					Systems.Get<AccountSystem>().BaseId,
					tilePosition,
					Systems.Get<ProspectingSystem>().SelectedProbe
				));
		}

		private void OnScanVeinsEvent(ScanVeinsEvent eventData) {
			this.SendCommand(new ScanVeinsCommand());
		}

		private void OnScanInfoQueryEvent(ScanInfoQueryEvent eventData) {
			this.SendCommand(new ScanInfoQueryCommand());
		}

		private void OnDeepScanEvent(DeepScanEvent eventData) {
			this.SendCommand(new DeepScanCommand());
		}

		#endregion
	}
}
