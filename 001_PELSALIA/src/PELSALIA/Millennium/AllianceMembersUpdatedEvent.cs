/*
 * Holds a list of alliance members. Set stores the caller's list reference, so later changes to
 * that list show through here.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AllianceMembersUpdatedEvent : GameEvent
	{
		public List<AllianceMember> AllianceMembers { get; private set; }

		public AllianceMembersUpdatedEvent Set(List<AllianceMember> allianceMembers)
		{
			AllianceMembers = allianceMembers;

			return this;
		}
	}
}
