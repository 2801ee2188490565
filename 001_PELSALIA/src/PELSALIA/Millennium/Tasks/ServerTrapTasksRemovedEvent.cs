/*
 * Carries the ids of trap tasks removed on the server, together with one termination reason for
 * the whole batch.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Tasks
{
    public class ServerTrapTasksRemovedEvent : GameEvent
    {
        public IList<long> RemovedTaskIds { get; private set; }
        public TaskTerminationReason ReasonToRemove { get; private set; }

        /// <summary>
        /// A single reason covers every id in the list.
        /// </summary>
        public ServerTrapTasksRemovedEvent Set(IList<long> removedTaskIds, TaskTerminationReason removalReason)
        {
            RemovedTaskIds = removedTaskIds;
            ReasonToRemove = removalReason;
            
            return this;
        }
    }
}
