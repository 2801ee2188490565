/*
 * Conditional that succeeds while the prospecting system reports at least InputMinAcceptedSeconds
 * until its next renewal.
 */
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Prospecting;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Prospecting")]
    [TaskDescription("Indicates if there is enough time right now to proceed with the guide while in the prospecting view")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Signal.png")]
    public class HasEnoughProspectingTime : Conditional
    {
        private ProspectingSystem _prospectingSystem;

        /// <summary>
        /// Defaults to 30. The comparison is inclusive: exactly 30 seconds left succeeds, while
        /// 29.5 fails.
        /// </summary>
        public double InputMinAcceptedSeconds = 30;

        public override void OnAwake()
        {
            _prospectingSystem = Systems.Get<ProspectingSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            return _prospectingSystem.SecondsUntilNextRenewal >= InputMinAcceptedSeconds ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
