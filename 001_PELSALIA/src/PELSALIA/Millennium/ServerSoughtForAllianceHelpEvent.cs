using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds a list of alliance help entries behind a private setter. Set stores the caller's list
	/// reference without copying it and returns the same instance.
	/// </summary>
	public class ServerSoughtForAllianceHelpEvent : GameEvent
	{
		public List<AllianceHelp> AllAllianceHelps { get; private set; }

		public ServerSoughtForAllianceHelpEvent Set(List<AllianceHelp> allAllianceHelps)
		{
			AllAllianceHelps = allAllianceHelps;

			return this;
		}
	}
}
