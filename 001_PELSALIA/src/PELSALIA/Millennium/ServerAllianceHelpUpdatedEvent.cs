using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds a list of alliance help entries. Set stores the caller's list reference unchanged and
	/// returns the same instance.
	/// </summary>
	public class ServerAllianceHelpUpdatedEvent : GameEvent
	{
		public List<AllianceHelp> Helps { get; private set; }

		public ServerAllianceHelpUpdatedEvent Set(List<AllianceHelp> helps)
		{
			Helps = helps;

			return this;
		}
	}
}
