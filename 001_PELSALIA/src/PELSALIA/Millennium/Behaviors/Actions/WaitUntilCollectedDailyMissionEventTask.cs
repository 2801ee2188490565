/*
 * Waits for a collected-mission event and succeeds only when its mission type equals the shared
 * input; the WaitUntilEventTask base handles listening and the final status.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    // This task will only wait for the first event received
    // Don't use it again
    [TaskCategory("Events")]
    [TaskDescription("Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. will only succeed when any mission was collected")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilCollectedDailyMissionEventTask : WaitUntilEventTask
    {
        public SharedMissionType InputMissionType;
        
        protected override Type GetGameEventToListen()
        {
            return typeof(CollectedMissionEvent);
        }

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            // A collection of another mission type is rejected, so the task fails instead of
            // waiting for the next collection.
            return gameEvent is CollectedMissionEvent collectedMissionEvent && collectedMissionEvent.MissionType == InputMissionType.Value
                ? ReactToEventType.AcceptEvent
                : ReactToEventType.RejectEvent;
        }
    }
}
