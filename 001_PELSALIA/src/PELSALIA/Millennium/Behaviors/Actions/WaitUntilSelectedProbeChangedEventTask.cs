/*
 * Task that waits for the selected probe to change. It accepts when the new selection's premium
 * flag matches what the input probe wod id implies.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Prospecting;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription(
        "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Will succeed if the selected type matches the expected")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilSelectedProbeChangedEventTask : WaitUntilEventTask
    {
        [Tooltip("Probe Wod Id that is expected to be picked")]
        public SharedInt InputProbePossessedWodId;

        protected override Type GetGameEventToListen() => typeof(ElroRia.Millenium.SelectedProbeChangedEvent);

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            if (gameEvent is ElroRia.Millenium.SelectedProbeChangedEvent spaceportEvent)
            {
                var prospectingSystem = Systems.Get<ProspectingSystem>();
                // The input is reduced to a single flag. It counts as premium only when it equals
                // ProspectingSystem's PremiumProbePossessedStatId, and any other id means
                // non-premium.
                bool isExpectedPremium = InputProbePossessedWodId.Value == prospectingSystem.PremiumProbePossessedStatId;
                // With a non-premium id, any switch to a non-premium probe is accepted and a
                // switch to the premium probe is rejected.
                if (spaceportEvent.PremiumProbeSelected == isExpectedPremium)
                {
                    return ReactToEventType.AcceptEvent;
                }
            }
            
            return ReactToEventType.RejectEvent;
        }
    }
}
