/*
 * Behavior tree action that sends the command held by a shared variable and reports the outcome.
 * The first update sends the command and chains the resolve and reject callbacks. Later updates
 * return the status those callbacks set.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
    using BehaviorDesigner.Runtime.Tasks;
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;

    [TaskCategory("Network")]
    [TaskDescription("Sends a Command specified, rejected if any error happens in the command.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Networking.png")]
    public class SendCommandTask : Action
    {
        public SharedScriptableCommand CommandHolder;

        private IPromise _promise;

        private TaskStatus _status;

        public override void OnStart()
        {
            base.OnStart();
            // Clearing the promise makes the next OnUpdate send the command again each time the
            // task restarts.
            _promise = null;
            _status = TaskStatus.Inactive;
        }


        public override TaskStatus OnUpdate()
        {
            if (_promise == null)
            {
                _status = TaskStatus.Running;
                var sendCommand = Systems.Get<ISendCommand>();
                _promise = sendCommand.SendCommand(CommandHolder.Value.GetCommand()).Then(Resolve, Reject);
            }

            // Stays Running until the promise settles. A rejection becomes Failure.
            return _status;
        }

        private void Resolve()
        {
            _status = TaskStatus.Success;
        }

        private void Reject(System.Exception e)
        {
            _status = TaskStatus.Failure;
        }
    }
}
