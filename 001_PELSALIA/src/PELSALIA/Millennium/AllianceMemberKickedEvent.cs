/*
 * Holds a kicked member's id and name plus two flags, all behind private setters, so Set is the
 * only way to fill them from outside.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AllianceMemberKickedEvent : GameEvent
	{
		public long AllianceMemberId { get; private set; }
		public string AllianceMemberName { get; private set; }

		public bool GotSelfKicked { get; private set; }
		public bool KickedThisMember { get; private set; }

		/// <summary>
		/// The self flag defaults to false, so callers that omit it leave GotSelfKicked false.
		/// </summary>
		public AllianceMemberKickedEvent Set(long allianceMemberId, string allianceMemberName, bool kickedThisMember, bool self = false)
		{
			AllianceMemberId = allianceMemberId;
			AllianceMemberName = allianceMemberName;
			GotSelfKicked = self;
			KickedThisMember = kickedThisMember;

			return this;
		}
	}
}
