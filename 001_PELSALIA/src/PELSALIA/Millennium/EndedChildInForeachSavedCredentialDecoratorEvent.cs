/*
 * Event carrying a task status and a player id. Set fills both and returns the same instance, so
 * it can be filled and raised in one expression.
 */
namespace PELSALIA.Millennium
{
    using BehaviorDesigner.Runtime.Tasks;
    using ElroRia.Moonshots.Shared;

    public class EndedChildInForeachSavedCredentialDecoratorEvent : GameEvent
    {
        public TaskStatus TaskStatus { get; private set; }

        public long PlayerId { get; private set; }

        public EndedChildInForeachSavedCredentialDecoratorEvent Set(TaskStatus taskStatus, long playerId)
        {
            PlayerId = playerId;
            TaskStatus = taskStatus;
            return this;
        }
    }
}
