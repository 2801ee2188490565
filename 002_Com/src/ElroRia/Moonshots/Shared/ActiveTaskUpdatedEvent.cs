/*
 * Event payload holding a task and its type; Set fills both and returns this, so construction and
 * sending chain in one expression.
 */
namespace ElroRia.Moonshots.Shared {
    public class ActiveTaskUpdatedEvent : GameEvent {
        public ITask ActiveTask { get; private set; }
        public string TaskType { get; private set; }

        public ActiveTaskUpdatedEvent Set(ITask activeTask, string taskType) {
            ActiveTask = activeTask;
            TaskType = taskType;

            return this;
        }
    }
}
