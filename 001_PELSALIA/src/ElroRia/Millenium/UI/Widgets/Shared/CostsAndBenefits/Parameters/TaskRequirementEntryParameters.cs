/*
 * Parameters for the row shown when a task queue is full: the task that is running, free and skip
 * actions, and an icon id.
 */
using ElroRia.Moonshots.Millenium.Buildings.Data;
using ElroRia.Moonshots.Shared;
using Object = UnityEngine.Object;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters
{
    public class TaskRequirementEntryParameters : CostsAndBenefitsBaseEntryParameters
    {
        /// <summary>
        /// Fills ActiveTask with a fixed building task, so the field already holds a task before a
        /// caller assigns its own.
        /// </summary>
        public TaskRequirementEntryParameters()
        {
            ActiveTask = new BuildingTask(-1, 300017, new Com.Elroria.Millennium.Protobuf.TaskDuration
            {
                SecondsDuration = 0,
                SecondsUntilEnd = 500
            }, true);
        }
        public ITask ActiveTask;
        public System.Action FreeAction;
        public System.Action SkipAction;
        public string IconId;
    }
}
