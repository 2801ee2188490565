/*
 * Holds one updated protobuf alliance behind a private setter; Set stores the reference and
 * returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class ServerAllianceUpdatedEvent : GameEvent
	{
		public Com.Elroria.Millennium.Protobuf.Alliance.Alliance UpdatedAlliance { get; private set; }

		public ServerAllianceUpdatedEvent Set(Com.Elroria.Millennium.Protobuf.Alliance.Alliance updatedAlliance)
		{
			UpdatedAlliance = updatedAlliance;

			return this;
		}
	}
}
