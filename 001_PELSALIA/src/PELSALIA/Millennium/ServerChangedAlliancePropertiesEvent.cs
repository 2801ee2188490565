using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds one updated protobuf alliance behind a private setter. Set stores the reference and
	/// returns the same instance for chaining.
	/// </summary>
	public class ServerChangedAlliancePropertiesEvent : GameEvent
	{
		public Com.Elroria.Millennium.Protobuf.Alliance.Alliance UpdatedAlliance { get; private set; }

		public ServerChangedAlliancePropertiesEvent Set(Com.Elroria.Millennium.Protobuf.Alliance.Alliance updatedAlliance)
		{
			UpdatedAlliance = updatedAlliance;

			return this;
		}
	}
}
