/*
 * Behavior tree condition that compares the prospecting system's selected probe with a configured
 * id and succeeds only on an exact match. The system reference is cached in OnAwake, and the
 * comparison runs again on every tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Prospecting;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Prospecting")]
    [TaskDescription("Indicates if the given probe type is currently selected")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Signal.png")]
    public class HasProbeTypeSelected : Conditional
    {
        [Tooltip("ProbePossessedStatWodId expected. If the id is not from this stat, it will always fail")]
        public SharedInt InputProbePossessedWodId;

        private ProspectingSystem _prospectingSystem;

        public override void OnAwake()
        {
            _prospectingSystem = Systems.Get<ProspectingSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            // This is a plain equality test, so an id that never equals SelectedProbe makes the
            // task fail on every tick, as the tooltip warns.
            return _prospectingSystem.SelectedProbe == InputProbePossessedWodId.Value
                ? TaskStatus.Success
                : TaskStatus.Failure;
        }
    }
}
