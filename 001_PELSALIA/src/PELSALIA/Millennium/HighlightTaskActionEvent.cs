/*
 * Game event pairing a task with a ShowHighlightEvent. Set stores both references as given and
 * returns the same instance, so construction and filling can be chained.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class HighlightTaskActionEvent : GameEvent
	{
		public ITask TaskToHighlight { get; private set; }
		
		public ShowHighlightEvent HighlightEvent { get; private set; }
		
		public HighlightTaskActionEvent Set(ITask taskToHighlight, ShowHighlightEvent highlightEvent)
		{
			this.TaskToHighlight = taskToHighlight;
			this.HighlightEvent = highlightEvent;
			return this;
		}
	}
}
