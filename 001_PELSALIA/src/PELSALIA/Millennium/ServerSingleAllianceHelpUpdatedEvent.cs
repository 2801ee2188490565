using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds one alliance help entry behind a private setter; Set stores the reference and returns
	/// the same instance.
	/// </summary>
	public class ServerSingleAllianceHelpUpdatedEvent : GameEvent
	{
		public AllianceHelp AllianceHelp { get; private set; }

		public ServerSingleAllianceHelpUpdatedEvent Set(AllianceHelp allianceHelp)
		{
			AllianceHelp = allianceHelp;

			return this;
		}
	}
}
