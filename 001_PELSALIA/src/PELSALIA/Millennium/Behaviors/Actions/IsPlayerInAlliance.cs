/*
 * Behavior tree condition that succeeds only when the alliance system has a PlayerAlliance object
 * and also reports the player as a member.
 */
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Alliance")]
    [TaskDescription("Indicates if the player is in an alliance")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Alliance.png")]
    public class IsPlayerInAlliance : Conditional
    {
        private AllianceSystem _allianceSystem;

        public override void OnAwake()
        {
            _allianceSystem = Systems.Get<AllianceSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            // The null test short-circuits, so IsPlayerInAlliance is never called while
            // PlayerAlliance is null.
            var isPlayerInAlliance = _allianceSystem.PlayerAlliance != null && _allianceSystem.IsPlayerInAlliance();
            return isPlayerInAlliance ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
