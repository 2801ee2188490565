/*
 * Game event carrying a completed task's type string and per-type numeric id. Set stores both and
 * returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ActiveTaskCompletedEvent: GameEvent
    {
        public string TaskType { get; private set; }
        public long TaskId { get; private set; }

        public ActiveTaskCompletedEvent Set(string taskType, long taskId)
        {
            TaskType = taskType;
            TaskId = taskId;
            return this;
        }
    }
}
