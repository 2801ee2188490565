/*
 * Task widget whose speed-up runs the active task's own speed-up action, but only if the task
 * implements ISpeedUpEligibleTask; any other task is ignored.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Millenium.Tasks.Widgets;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MissionProgressEntry : TaskWidgetBase<TaskWidgetModel> 
    {
      protected override void OnSpeedUp()
      {
        ITask task = Model.ActiveTask;
 
        if (task is ISpeedUpEligibleTask speedUpTask)
        {
          speedUpTask.DoTaskSpeedupAction();
        }
      }
    }
}
