/*
 * Sends command 203 with an empty request and raises ServerTriedAutoMercBaseSpawnEvent with the
 * MercBaseId from the response. ProcessResponse reads no Error field, so every response reaches
 * the event. The mock path does nothing.
 */
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Research;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
	public class TryAutoMercBaseSpawnCommand : ClientServerCommand<TryAutoMercBaseSpawnRequest, TryAutoMercBaseSpawnResponse> {
		public TryAutoMercBaseSpawnCommand() : base(203) {}

		public override void ProcessResponse(TryAutoMercBaseSpawnResponse response) {
			EventsManager.SendEvent(new ServerTriedAutoMercBaseSpawnEvent().Set(response.MercBaseId));
		}

		public override void ProcessMockResponse() {
		}
	}
}
