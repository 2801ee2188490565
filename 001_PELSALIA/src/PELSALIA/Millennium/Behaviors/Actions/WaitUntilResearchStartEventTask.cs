/*
 * Task that waits for a research start request and accepts it only for the research characteristic
 * given by the input wod id.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Research.Events;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilResearchStartEventTask : WaitUntilEventTask
    {
        public SharedInt InputResearchCharacteristicWodId;

        protected override Type GetGameEventToListen() => typeof(ResearchStartRequestEvent);

        /// <summary>
        /// The match is made on the request event, so acceptance happens when the start is
        /// requested. An event of another type, or one with a different CharacteristicId, is
        /// rejected.
        /// </summary>
        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent) =>
            gameEvent is ResearchStartRequestEvent researchStartRequestEvent
            && researchStartRequestEvent.CharacteristicId == InputResearchCharacteristicWodId.Value
                ? ReactToEventType.AcceptEvent
                : ReactToEventType.RejectEvent;
    }
}
