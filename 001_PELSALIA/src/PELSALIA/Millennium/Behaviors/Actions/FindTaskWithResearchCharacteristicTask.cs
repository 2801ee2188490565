/*
 * Behavior-tree action that walks the task system's RESEARCH tasks in their given order and maps
 * each task's item id to its research characteristic. On the first characteristic whose id equals
 * the input, it writes that task's item id to OutputResearchLevelWodId and succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Task List")]
    [TaskDescription("Gets the research level WodId of any research that is currently being upgraded by research characteristic wod id.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}TaskList.png")]
    public class FindTaskWithResearchCharacteristicTask : Action
    {
        public SharedInt InputResearchCharacteristigWodId;

        [RequiredField]
        public SharedInt OutputResearchLevelWodId;

        private ITaskSystem _taskSystem;
        private ResearchSystem _researchSystem;

        public override void OnAwake()
        {
            _taskSystem = Systems.Get<ITaskSystem>();
            _researchSystem = Systems.Get<ResearchSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            int inputResearchCharacteristicWodId = InputResearchCharacteristigWodId.Value;
            IList<ITask> tasks = _taskSystem.GetTasksForType("RESEARCH");

            for (int i = 0; i < tasks.Count; i++)
            {
                ITask iTask = tasks[i];
                int researchWodId = iTask.WodItemId;

                // Null when the item id has no characteristic; such tasks are skipped and do not
                // end the search.
                ResearchCharacteristicWod researchWod = _researchSystem.GetResearchCharacteristics(researchWodId);

                if (researchWod != null && researchWod.Id == inputResearchCharacteristicWodId)
                {
                    OutputResearchLevelWodId.SetValue(researchWodId);
                    return TaskStatus.Success;
                }
            }

            // Reached on an empty task list or when no task matches; the output keeps its previous
            // value.
            return TaskStatus.Failure;
        }
    }
}
