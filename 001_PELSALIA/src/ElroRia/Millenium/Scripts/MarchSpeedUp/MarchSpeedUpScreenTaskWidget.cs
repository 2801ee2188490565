/*
 * A march speed-up screen task widget that shows the active task in a progress bar with the
 * secondary bar turned on. It closes the screen once there is no active task or the task has
 * finished. InitializeData builds the progress bar parameters, and UpdateTaskWidget refreshes the
 * action and the bar while a task is present.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.ProgressBars;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Widgets;
using Newtonsoft.Json.Linq;

namespace ElroRia.Millenium.Scripts.MarchSpeedUp
{
    public class MarchSpeedUpScreenTaskWidget : ScreenTaskWidget
    {
        protected override bool ShowSecondaryProgressBar => true;

        /// <summary>
        /// With no model or no active task, the progress bar is still spawned, but with null
        /// parameters.
        /// </summary>
        protected override IPromise InitializeData()
        {
            TaskProgressBarParameters taskProgressBarParameters = null;

            if (Model != null && Model.ActiveTask != null)
            {
                taskProgressBarParameters =
                    new TaskProgressBarParameters
                    {
                        TaskModel = Model.ActiveTask,
                        PrimaryDescription = SetPrimaryDescription(),
                        SecondaryDescription = SetSecondaryDescription(),
                        ShowSecondaryProgressBar = ShowSecondaryProgressBar
                    };
            }
            
            return Promise.All(
                SpawnContentInLayout(ProgressBar, taskProgressBarParameters)
            );
        }

        protected override void UpdateTaskWidget()
        {
            if (Model != null && Model.ActiveTask != null)
            {
                SetAction(GetCurrentActionType());
                TaskProgressBar.UpdateProgressBar();
            }

            // This check runs after the refresh, so a task that has just finished gets one last
            // update before the close event is sent.
            if (Model == null || Model.ActiveTask == null || Model.ActiveTask.IsFinished)
            {
                EventsManager.SendEvent((CloseActiveScreen)null);
            }
        }
        
        /// <summary>
        /// Passes the multiplier on to the spawned TaskProgressBar's secondary bar.
        /// </summary>
        public void SetSecondaryProgressbarValue(float value)
        {
            ProgressBar.As<TaskProgressBar>()
                .SetSecondaryProgressbarByMultiplier(value);
        }
        
        protected override string SetPrimaryDescription()
        {
            return Model.ActiveTask.PrimaryLabelText;
        }

        /// <summary>
        /// The secondary description is always the empty string on this widget.
        /// </summary>
        protected override string SetSecondaryDescription()
        {
            return string.Empty;
        }

        /// <summary>
        /// Help and cancel confirmation are overridden with empty bodies, so neither does anything
        /// here.
        /// </summary>
        protected override void OnHelp()
        {
            
        }

        protected override void OnConfirmCancelDialog()
        {
        }
    }
}
