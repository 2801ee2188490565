/*
 * Carries unit tasks updated by the server and a flag telling whether they form the complete list.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Network;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Tasks
{
    public class ServerUnitTasksUpdatedEvent : GameEvent
    {
        public IList<UnitTask> UpdatedUnitTasks { get; private set; }
        public bool IsListComplete { get; private set; }

        public ServerUnitTasksUpdatedEvent Set(IList<UnitTask> tasksReceived, ServerListCompleteState isListComplete)
        {
            UpdatedUnitTasks = tasksReceived;
            // The flag is true only when the state equals ServerListCompleteState.ListIsComplete.
            IsListComplete = isListComplete == ServerListCompleteState.ListIsComplete;

            return this;
        }
    }
}
