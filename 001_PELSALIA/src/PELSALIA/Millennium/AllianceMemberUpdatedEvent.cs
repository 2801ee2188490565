/*
 * Two Set overloads each write one public field and leave the other unchanged, so a caller that
 * needs both the member and the flag must chain both calls.
 */
using Com.Elroria.Millennium.Protobuf.Alliance;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AllianceMemberUpdatedEvent : GameEvent
	{
		public AllianceMember UpdatedMember;
		public bool IsSelf;

		public AllianceMemberUpdatedEvent Set(AllianceMember updatedMember)
		{
			UpdatedMember = updatedMember;

			return this;
		}
		
		public AllianceMemberUpdatedEvent Set(bool isSelf)
		{
			IsSelf = isSelf;

			return this;
		}
	}
}
