using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance id and a list of long task ids. Set stores the caller's list reference, so
	/// later edits to that list show here.
	/// </summary>
	public class HelpAllianceMembersEvent : GameEvent
	{
		public long AllianceId { get; set; }
		public List<long> TaskWodIds { get; set; }

		public HelpAllianceMembersEvent Set(long allianceId, List<long> taskWodIds)
		{
			AllianceId = allianceId;
			TaskWodIds = taskWodIds;

			return this;
		}
	}
}
