/*
 * Builds a notification event for a task that ended, with the reason telling whether it completed,
 * 0, or was cancelled, 1.
 */
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Tasks
{
    public enum TaskTerminationReason
    {
        TaskCompleted = 0x0,
        TaskCancelled = 0x1,
    }
    public interface ITaskTerminationNotificationBuilder
    {
        NotificationEvent Build(ITask task, TaskTerminationReason taskTerminationReason);
    }
}
