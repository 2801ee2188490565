/*
 * Compares the client's protobuf version with the server's and exposes server build details for
 * debugging. The first successful reply in a process registers one debug label per value: server
 * and client protobuf version, balancing version, instance id and zone id. Each label's static
 * delegate is filled through a ref argument and marks that label as created, so later checks add
 * no duplicates. The two versions are then compared, and any result other than an exact match
 * throws only when the command was built to do so. Finally the instance and zone ids are broadcast
 * for tracking.
 */
using Com.Elroria.Millennium.Protobuf.Misc;
using ElroRia.Millenium.Commons;
using ElroRia.Millenium.Network.Events;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
	public class VersionCheckCommand : ClientServerCommand<VersionCheckRequest, VersionCheckResponse> {
		/// <summary>
		/// Static, so shared by every instance. Each delegate stays null until its
		/// AddDebugToolsLabel handler assigns it, and a non-null value means the label already
		/// exists.
		/// </summary>
		static System.Action<string> _updateServerProtobufVersionDebugText;
		static System.Action<string> _updateClientProtobufVersionDebugText;
		static System.Action<string> _updateServerBalancingVersionDebugText;
		static System.Action<string> _updateServerInstanceIdDebugText;
		static System.Action<string> _updateServerZoneIdDebugText;

        /// <summary>
        /// When false, every kind of mismatch is tolerated silently and the reply is processed as
        /// usual.
        /// </summary>
        private bool _shouldThrowExceptionOnMismatch;

		public VersionCheckCommand(bool shouldThrowExceptionOnMismatch)
			: base(499) {
            _shouldThrowExceptionOnMismatch = shouldThrowExceptionOnMismatch;
		}

		public override void ProcessResponse(VersionCheckResponse response) {
			if (response.Error == null) {
				var clientProtobufVersion = Systems.Get<MillenniumSystem>().ProtobufVersion;

				// Create UI elements for displaying version info during debugging
				if (_updateServerProtobufVersionDebugText == null) {
					// Each label is created at most once, but the value shown is the one from that
					// first reply.
					EventsManager.SendEvent(
						new AddDebugToolsLabel("Application/Info/ServerProtobufVersion", response.ProtoVersion,
							ref _updateServerProtobufVersionDebugText));
				}
				if (_updateClientProtobufVersionDebugText == null) {
					EventsManager.SendEvent(
						new AddDebugToolsLabel("Application/Info/ClientProtobufVersion", clientProtobufVersion,
							ref _updateClientProtobufVersionDebugText));
				}
				if (_updateServerBalancingVersionDebugText == null) {
					EventsManager.SendEvent(
						new AddDebugToolsLabel("Application/Info/ServerBalancingVersion",
							response.BalancingVersion, ref _updateServerBalancingVersionDebugText));
				}
				if (_updateServerInstanceIdDebugText == null) {
					EventsManager.SendEvent(
						new AddDebugToolsLabel("Application/Info/ServerInstanceId",
							response.ServerInstance.ToString(), ref _updateServerInstanceIdDebugText));
				}
				if (_updateServerZoneIdDebugText == null) {
					EventsManager.SendEvent(
						new AddDebugToolsLabel("Application/Info/ServerZoneId",
							response.ZoneId.ToString(), ref _updateServerZoneIdDebugText));
				}

				// Do the actual comparison between the client and server version of the protobufs
				var clientMillenniumVersion = MillenniumVersionFactory.CreateVersion(clientProtobufVersion);
				var serverMillenniumVersion = MillenniumVersionFactory.CreateVersion(response.ProtoVersion);
				// MatchButNewer, MatchButOlder and DoesNotMatch all go through OnMissMatch in the
				// same way; only the message passed differs, not the outcome.
				switch (clientMillenniumVersion.CompareWith(serverMillenniumVersion)) {
					case VersionComparison.MatchButNewer:
						OnMissMatch(clientProtobufVersion, response.ProtoVersion,
							"Client branch is newer than server, but may still be compatible");
						break;
					case VersionComparison.Match:
						break;
					case VersionComparison.MatchButOlder:
						OnMissMatch(clientProtobufVersion, response.ProtoVersion,
							"Client branch is older than server, but may still be compatible");
						break;
					case VersionComparison.DoesNotMatch:
						OnMissMatch(clientProtobufVersion, response.ProtoVersion,
							"Protobufs are from different branches, it is very risky to continue with this run!");
						break;
					// An unknown comparison value throws here, before the tracking event is sent;
					// that event also goes out only when OnMissMatch did not throw.
					default:
						throw new System.ArgumentOutOfRangeException();
				}

				// Send event containing the server instance and the zone id
				EventsManager.SendEvent(new ServerTrackingInstanceZoneIdsEvent().Set(response.ServerInstance, response.ZoneId));
			} else {
				CommandsUtils.OpenErrorDialog(response.Error);

				throw new CommandException(response.Error, MessageId);
			}
		}

		public override void ProcessMockResponse() {}

		/// <summary>
		/// When the flag is set, throws ClientServerMissmatchException with the server's version;
		/// otherwise it returns and ProcessResponse goes on.
		/// </summary>
		private void OnMissMatch(string clientProtobufVersion, string serverprotobufVersion, string message) {
            if (_shouldThrowExceptionOnMismatch)
                throw new ClientServerMissmatchException(serverprotobufVersion);
		}
	}
}
