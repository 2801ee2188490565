using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds a list of alliance members behind a private setter. Set stores the caller's list
	/// reference, so later changes to that list show here.
	/// </summary>
	public class ServerAllianceMembersUpdatedEvent : GameEvent
	{
		public List<AllianceMember> AllianceMembers { get; private set; }

		public ServerAllianceMembersUpdatedEvent Set(List<AllianceMember> allianceMembers)
		{
			AllianceMembers = allianceMembers;

			return this;
		}
	}
}
