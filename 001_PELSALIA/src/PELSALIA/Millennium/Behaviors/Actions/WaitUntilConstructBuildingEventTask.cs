/*
 * Waits for a construct-building event and succeeds only when its building id equals the id of the
 * building wod looked up from the shared input; listening and the final status come from
 * WaitUntilEventTask.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    // This task will only wait for the first object found
    // Don't use it again
    [TaskCategory("Events")]
    [TaskDescription("Waits until any given event is received. Only the expected one by this class will succeed, all others will fail.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilConstructBuildingEventTask : WaitUntilEventTask
    {
        public SharedInt InputBuildingWodId;

        protected override Type GetGameEventToListen()
        {
            return typeof(ConstructBuildingEvent);
        }

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            // The wod is looked up again for each received event, not cached at start.
            var buildingSystem = Systems.Get<BuildingSystem>();
            var selectedBuildingWod = buildingSystem.GetBuildingWod(InputBuildingWodId.Value);

            // If no wod exists for the input id, every construct event is rejected and the task
            // fails on the first one.
            if (gameEvent is ConstructBuildingEvent constructBuildingEvent && selectedBuildingWod != null)
            {
                var selectedWodId = selectedBuildingWod.Id;
                return constructBuildingEvent.BuildingId == selectedWodId
                    ? ReactToEventType.AcceptEvent
                    : ReactToEventType.RejectEvent;
            }

            return ReactToEventType.RejectEvent;
        }
    }
}
