using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds one protobuf alliance behind a private setter. Set stores the reference and returns
	/// the same instance.
	/// </summary>
	public class ServerGotAllianceQueryEvent : GameEvent
	{
		public Com.Elroria.Millennium.Protobuf.Alliance.Alliance Alliance { get; private set; }

		public ServerGotAllianceQueryEvent Set(Com.Elroria.Millennium.Protobuf.Alliance.Alliance alliance)
		{
			Alliance = alliance;

			return this;
		}
	}
}
