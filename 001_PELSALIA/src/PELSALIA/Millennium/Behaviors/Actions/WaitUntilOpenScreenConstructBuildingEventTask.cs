/*
 * Task that waits for the building construction screen to open for one specific building wod id
 * and rejects every other screen opening.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Buildings.Widgets.Parameters;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOpenScreenConstructBuildingEventTask : WaitUntilEventTask
    {
        public SharedInt InputBuildingLevelWodId;

        protected override Type GetGameEventToListen() => typeof(OpenScreen);

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            // Three conditions are checked in order: the event is OpenScreen, its parameters are
            // construction-screen parameters, and their BuildingId equals InputBuildingLevelWodId.
            // Failing any one of them rejects the event.
            if (gameEvent is OpenScreen openScreenEvent &&
                openScreenEvent.Parameters is BuildingConstructionScreenParameters constructionScreenParameters &&
                constructionScreenParameters.BuildingId == InputBuildingLevelWodId.Value)
            {
                return ReactToEventType.AcceptEvent;
            }

            return ReactToEventType.RejectEvent;
        }
    }
}
