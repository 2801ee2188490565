/*
 * Waits for an actual game-state change and succeeds only when the new active state equals the
 * shared input; WaitUntilEventTask supplies listening and the final status.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    // This task will only wait for the first event received
    // Don't use it again
    [TaskCategory("Events")]
    [TaskDescription("Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed when game state changes to the expected type")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilGameStateChangedEventTask : WaitUntilEventTask
    {
        public SharedGameStateEnum InputGameStateExpected;

        protected override Type GetGameEventToListen()
        {
            return typeof(GameStateActuallyChangedEvent);
        }

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            // A change to any other state is rejected, so the first change ends the task, with
            // Failure if it is not the expected state.
            return gameEvent is GameStateActuallyChangedEvent gameStateActuallyChangedEvent
                && gameStateActuallyChangedEvent.ActiveGameState == InputGameStateExpected.Value
                ? ReactToEventType.AcceptEvent
                : ReactToEventType.RejectEvent;
        }
    }
}
