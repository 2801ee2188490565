/*
 * Behavior tree condition that succeeds when any current RESEARCH task belongs to the configured
 * research characteristic. Both systems are cached in OnAwake, and the task list is read again on
 * every tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Research")]
    [TaskDescription("Indicates if a research of the given characteristic is already running")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Research.png")]
    public class IsResearchBeingUpgraded : Conditional
    {
        public SharedInt InputResearchCharacteristicWodId;

        private MillenniumTaskSystem _taskSystem;
        private ResearchSystem _researchSystem;

        public override void OnAwake()
        {
            _researchSystem = Systems.Get<ResearchSystem>();
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            var research = InputResearchCharacteristicWodId.Value;
            var researchTasks = _taskSystem.GetTasksForType("RESEARCH");
            for (int i = 0; i < researchTasks.Count; i++)
            {
                var task = researchTasks[i];
                // Each task's WodItemId is mapped to its research characteristic, and that
                // characteristic's Id is compared with the input. An empty task list falls through
                // to Failure.
                var researchUnderway = _researchSystem.GetResearchCharacteristics(task.WodItemId);
                if (researchUnderway.Id == research)
                {
                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }
    }
}
