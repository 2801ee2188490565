/*
 * Carries trap tasks updated by the server and whether the list received is complete.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Network;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Tasks
{
    public class ServerTrapTasksUpdatedEvent : GameEvent
    {
        public IList<TrapTask> UpdatedTrapTasks { get; private set; }
        public bool IsListComplete { get; private set; }

        public ServerTrapTasksUpdatedEvent Set(IList<TrapTask> tasksReceived,
            ServerListCompleteState isListComplete)
        {
            UpdatedTrapTasks = tasksReceived;
            // Only ListIsComplete maps to true, and any other ServerListCompleteState value is
            // treated as partial.
            IsListComplete = isListComplete == ServerListCompleteState.ListIsComplete;
            
            return this;
        }
    }
}
