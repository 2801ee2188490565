using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds a list of alliance help entries behind a private setter. Set stores the caller's list
	/// reference and returns the same instance.
	/// </summary>
	public class OwnAllianceHelpsUpdatedEvent : GameEvent
	{
		public List<AllianceHelp> AllianceHelps { get; private set; }

		public OwnAllianceHelpsUpdatedEvent Set(List<AllianceHelp> allianceHelps)
		{
			AllianceHelps = allianceHelps;

			return this;
		}
	}
}
