/*
 * Looks up the task list for a given task type and writes the seconds left on a matching task into
 * OutputSecondsLeft. The task system is fetched in OnStart and queried on every update. The task
 * succeeds on the first match, and when nothing matches it writes 0 and fails.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;
using TaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Task List")]
    [TaskDescription("Reads how many seconds are left for the specified task, returns the value on a long")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}TaskList.png")]
    public class ReadSecondsLeftForTask : Action
    {
        #region Inspector variables
        
        public SharedTaskTypeEnum InputTaskTypeToFind;
        public SharedInt InputTargetWodId;
        
        [SharedRequired]
        public SharedLong OutputSecondsLeft;

        #endregion

        #region Private variables

        private MillenniumTaskSystem _taskSystem;

        #endregion

        #region Parent's Methods

        public override void OnStart()
        {
            // Fetched once per run, so OnUpdate can query it without another lookup.
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            // GetTasksForType takes a string type, so the enum is converted first.
            string taskTypeToFind = TaskType.EnumToStringType(InputTaskTypeToFind.Value);
            IList<ITask> tasksForType = _taskSystem.GetTasksForType(taskTypeToFind);
            for (int index = 0; index < tasksForType.Count; index++)
            {
                ITask task = tasksForType[index];
                // A target wod id of 0 acts as a wildcard, and the first task in the list wins.
                // Otherwise the first task whose WodItemId equals the target wins.
                if (InputTargetWodId.Value == 0 || InputTargetWodId.Value == task.WodItemId)
                {
                    OutputSecondsLeft.SetValue(task.SecondsLeft);
                    return TaskStatus.Success;
                }
            }

            // An empty list also ends up here, and the output is reset to 0 so that no stale value
            // is left behind.
            OutputSecondsLeft.SetValue(0L);
            return TaskStatus.Failure;
        }
        
        #endregion
    }
}
