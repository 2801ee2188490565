/*
 * Game event that names, by its long task id, the unit recruitment task to cancel; Set stores the
 * id and returns this.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
	public class UnitsRecruitmentCancelEvent : GameEvent
	{
		public UnitsRecruitmentCancelEvent()
		{
		}

		public long TaskId { get; private set; }

		public UnitsRecruitmentCancelEvent Set(long taskId)
		{
			TaskId = taskId;
			return this;
		}
	}
}
