/*
 * Holds one updated alliance from the protobuf alliance type; Set stores the reference and returns
 * the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class ChangedAlliancePropertiesEvent : GameEvent
	{
		public Com.Elroria.Millennium.Protobuf.Alliance.Alliance UpdatedAlliance { get; private set; }

		public ChangedAlliancePropertiesEvent Set(Com.Elroria.Millennium.Protobuf.Alliance.Alliance updatedAlliance)
		{
			UpdatedAlliance = updatedAlliance;

			return this;
		}
	}
}
