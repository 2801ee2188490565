/*
 * Carries the task type string for an empty-queue entry; Set returns the same instance so calls
 * can chain.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class EmptyQueueTaskEntryWidgetParameters : WidgetParameters
    {
	    public string TaskType { get; private set; }

	    public EmptyQueueTaskEntryWidgetParameters Set(string taskType)
	    {
		    TaskType = taskType;
		    return this;
	    }
    }
}
