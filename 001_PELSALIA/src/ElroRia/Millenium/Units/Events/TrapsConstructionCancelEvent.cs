/*
 * Game event that names, by its long task id, the trap construction task to cancel; Set stores the
 * id and returns this.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
	public class TrapsConstructionCancelEvent : GameEvent
	{
		public TrapsConstructionCancelEvent()
		{
		}

		public long TaskId { get; private set; }
		
		public TrapsConstructionCancelEvent Set(long taskId)
		{
			TaskId = taskId;
			return this;
		}
	}
}
