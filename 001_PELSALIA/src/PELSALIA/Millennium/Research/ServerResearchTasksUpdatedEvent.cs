/*
 * Carries parsed research tasks from the server with a completeness flag. Set keeps the given list
 * by reference and maps only ListIsComplete to true. The start and time-skip commands send
 * single-task partial lists.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Research.Data;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.Network;

namespace PELSALIA.Millennium.Research
{
    public class ServerResearchTasksUpdatedEvent : GameEvent
    {
	    public IList<ResearchTask> UpdatedTasks { get; private set; }
	    public bool IsListComplete { get; private set; }
	    
	    public ServerResearchTasksUpdatedEvent Set(IList<ResearchTask> tasksReceived,
		    ServerListCompleteState listCompleteState)
	    {
		    UpdatedTasks = tasksReceived;
		    IsListComplete = listCompleteState == ServerListCompleteState.ListIsComplete;
		    return this;
	    }
    }
}
