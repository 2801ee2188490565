/*
 * Carries the ids of removed research tasks and the reason they ended. The cancel and time-skip
 * commands send it with TaskCancelled and TaskCompleted respectively. Set returns the instance for
 * chaining.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Tasks;
using ElroRia.Moonshots.Shared;


namespace PELSALIA.Millennium.Research
{
    public class ServerResearchTasksRemovedEvent : GameEvent
    {
	    public IList<long> RemovedTaskIds { get; private set; }
	    public TaskTerminationReason ReasonToRemove {get;private set;}
	    
	    public ServerResearchTasksRemovedEvent Set(IList<long> removedTaskIds,
		    TaskTerminationReason removalReason)
	    {
		    RemovedTaskIds = removedTaskIds;
		    ReasonToRemove = removalReason;
		    return this;
	    }
    }
}
