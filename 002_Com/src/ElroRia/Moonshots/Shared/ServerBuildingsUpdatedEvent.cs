using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Internal event, to keep track of buildings and their tasks
    /// This event gets fired if buildings/tasks arrive from the server,
    /// for example because the player logged in or the client reconnected to the server
    /// Buildings systems are listening for this, so if you handle this event in your system,
    /// buildings systems don't need to know about your specific buildings state
    /// </summary>
    public class ServerBuildingsUpdatedEvent : GameEvent
    {
        public enum ServerListCompleteState
        {
            ServerListIsComplete,
            ServerListIsPartial
        }


        public enum BuildingPresence
        {
            BuildingsWereUpdated,
            NoBuildingsChanged
        }


        public enum TaskTerminationReason
        {
            Completed,
            Cancelled
        }


        public enum TasksPresence
        {
            TasksWereRemoved,
            TasksWereUpdated,
            NoTasksChanged
        }


        /// <summary>
        /// Both default to "nothing changed" so the receiver ignores any part that was not set.
        /// </summary>
        private BuildingPresence                _areBuildingsPresent = BuildingPresence.NoBuildingsChanged;
        private TasksPresence                   _areTasksPresent     = TasksPresence.NoTasksChanged;


        public IList<IBuildingTask>             UpdatedTasks    { get; private set; }
        public IList<long>                      RemovedTaskIds  { get; private set; }
        public TaskTerminationReason            ReasonToRemove  { get; private set; }
        public List<IBuilding>                  Buildings       { get; private set; }
        public bool                             IsListComplete  { get; private set; }


        public TasksPresence AreTasksPresent
        {
            get { return _areTasksPresent; }
        }


        public BuildingPresence AreBuildingsPresent
        {
            get { return _areBuildingsPresent; }
        }


        /// <summary>
        /// Buildings and tasks updated share IsListComplete; the call made last wins.
        /// </summary>
        public ServerBuildingsUpdatedEvent WithBuildings(List<IBuilding> buildings, ServerListCompleteState listCompleteState)
        {
            _areBuildingsPresent = BuildingPresence.BuildingsWereUpdated;

            Buildings       = buildings;
            IsListComplete  = (listCompleteState == ServerListCompleteState.ServerListIsComplete);

            return this;
        }


        public ServerBuildingsUpdatedEvent WithTasksUpdated(IList<IBuildingTask> tasksReceived, ServerListCompleteState listCompleteState)
        {
            _areTasksPresent = TasksPresence.TasksWereUpdated;

            UpdatedTasks    = tasksReceived;
            IsListComplete  = (listCompleteState == ServerListCompleteState.ServerListIsComplete);

            return this;
        }


        /// <summary>
        /// Tasks updated and tasks removed share one field, so only the call made last takes
        /// effect.
        /// </summary>
        public ServerBuildingsUpdatedEvent WithTasksRemoved(IList<long> removedTaskIds, TaskTerminationReason removalReason)
        {
            _areTasksPresent = TasksPresence.TasksWereRemoved;

            RemovedTaskIds  = removedTaskIds;
            ReasonToRemove  = removalReason;

            return this;
        }
    }
}
