using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Research.Events
{
	/// <summary>
	/// Send this event to request a research cancelation.
	/// </summary>
	public class ResearchCancelRequestEvent : GameEvent
	{
		/// <summary>
		/// Id of the research task to cancel.
		/// </summary>
		public long TaskId { get; private set; }
		
		public ResearchCancelRequestEvent Set(long taskIdToCancel)
		{
			TaskId = taskIdToCancel;
			return this;
		}
	}
}
