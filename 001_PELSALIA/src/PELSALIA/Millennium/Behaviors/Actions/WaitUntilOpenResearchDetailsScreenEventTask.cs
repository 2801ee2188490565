/*
 * Task that accepts the opening of a research-details screen only for the research characteristic
 * given by the input wod id.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.UI.Helpers.Events;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed only when the screen opening the research expected")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOpenResearchDetailsScreenEventTask : WaitUntilEventTask
    {
        public SharedInt InputResearchCharacteristicWodId;

        protected override Type GetGameEventToListen() => typeof(OpenResearchDetailsScreenEvent);

        /// <summary>
        /// The type test and the id comparison form one condition. A wrong event type, or a
        /// differing id such as input 5 against an event for 6, both yield RejectEvent, and
        /// IgnoreEvent is never returned.
        /// </summary>
        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent) =>
            gameEvent is OpenResearchDetailsScreenEvent openResearchDetailsScreenEvent
            && openResearchDetailsScreenEvent.ResearchCharacteristicId == InputResearchCharacteristicWodId.Value
                ? ReactToEventType.AcceptEvent
                : ReactToEventType.RejectEvent;
    }
}
