/*
 * Carries the ids of unit tasks removed on the server, with one termination reason shared by all
 * of them.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Tasks
{
    public class ServerUnitTasksRemovedEvent : GameEvent
    {
        public IList<long> RemovedTaskIds { get; private set; }
        public TaskTerminationReason ReasonToRemove { get; private set; }

        public ServerUnitTasksRemovedEvent Set(IList<long> removedTaskIds, TaskTerminationReason removalReason)
        {
            RemovedTaskIds = removedTaskIds;
            ReasonToRemove = removalReason;

            return this;
        }
    }
}
