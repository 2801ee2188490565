/*
 * Runs its child task once per saved credential, in list order. Before each run it saves the
 * credential's player id under "PlayerId" and sends a started event. After each run it sends an
 * ended event with the child's status and the id, then advances the counter. The loop stops when
 * the list is exhausted or a child reports failure. Ending the task resets the counter and
 * re-enables the world map debugger input that OnStart disabled.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
    using ElroRia.Moonshots.Shared;

    using BehaviorDesigner.Runtime;
    using BehaviorDesigner.Runtime.Tasks;

    [TaskCategory("Windows batch")]
    [TaskDescription("Loops through each credential saved, will ignore the result of each action run individually")]
    public class ForeachSavedCredentialsDecorator : Decorator
    {
        public SharedSavedCredentials Credentials;

        /// <summary>
        /// Index of the credential for the current child run. It carries over between runs and is
        /// reset to 0 by OnEnd and OnReset.
        /// </summary>
        private int _executionCount = 0;

        /// <summary>
        /// Status of the last child run. A Failure here makes CanExecute return false.
        /// </summary>
        private TaskStatus _executionStatus = TaskStatus.Inactive;

        public override void OnStart()
        {
            base.OnStart();

            // With an empty list nothing is saved here and CanExecute then skips the loop.
            var targetPlayerCredentials = this._executionCount < this.Credentials.Value.SavedPlayerIds.Count
                ? this.Credentials.Value.SavedPlayerIds[this._executionCount]
                : null;
            if (targetPlayerCredentials != null)
            {
                Systems.Get<ISave>().Save("PlayerId", targetPlayerCredentials.PlayerId);
            }

            EventsManager.SendEvent<DisableWorldmapDebuggerUserInputEvent>(null);
            if (targetPlayerCredentials != null)
            {
                EventsManager.SendEvent(new StartedChildInForeachSavedCredentialDecoratorEvent().Set(targetPlayerCredentials.PlayerId));
            }
        }

        public override bool CanExecute()
        {
            return this._executionCount < this.Credentials.Value.SavedPlayerIds.Count && this._executionStatus != TaskStatus.Failure;
        }

        public override void OnChildExecuted(TaskStatus childStatus)
        {
            this._executionStatus = childStatus;

            // Sends the ended event only while the index still points into the list.
            if (this._executionCount < this.Credentials.Value.SavedPlayerIds.Count)
            {
                var lastPlayerCredentials = this.Credentials.Value.SavedPlayerIds[this._executionCount];
                EventsManager.SendEvent(new EndedChildInForeachSavedCredentialDecoratorEvent().Set(childStatus, lastPlayerCredentials.PlayerId));
            }


            this._executionCount++;

            // Prepares the next credential right after the current run. With three credentials,
            // runs 0 and 1 prepare credentials 1 and 2. Run 2 moves the index to 3, so CanExecute
            // stops the loop.
            if (this._executionCount < this.Credentials.Value.SavedPlayerIds.Count && Systems.Get<ISave>() != null)
            {
                var targetPlayerCredentials = this.Credentials.Value.SavedPlayerIds[this._executionCount];
                Systems.Get<ISave>().Save("PlayerId", targetPlayerCredentials.PlayerId);
                EventsManager.SendEvent(new StartedChildInForeachSavedCredentialDecoratorEvent().Set(targetPlayerCredentials.PlayerId));
            }
        }

        public override void OnEnd()
        {
            this._executionCount = 0;
            this._executionStatus = TaskStatus.Inactive;
            EventsManager.SendEvent<EnableWorldmapDebuggerUserInputEvent>(null);
        }

        public override void OnReset()
        {
            this._executionCount = 0;
        }
    }
}
