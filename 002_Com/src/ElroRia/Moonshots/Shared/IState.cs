/*
 * State machine state sharing a BlackBoard, told the previous state on entry and the next state on
 * exit.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IState
    {
        BlackBoard sharedData { get; set; }

        void OnEnterState(IState prevState);

        void UpdateState();

        void OnExitState(IState nextState);
    }
}
