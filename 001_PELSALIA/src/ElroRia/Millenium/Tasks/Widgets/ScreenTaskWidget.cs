/*
 * Adds a cancel button to the shared task widget for screens where the user works with a task.
 * Cancelling first opens a confirmation dialog, and the task's OnCancel runs only from that
 * dialog's confirm callback. The dialog's title and message come from affixes formatted with the
 * task type in lower case. Unlike the HUD entry, the Help, SpeedUp and View handlers here only run
 * the task's action and send no click event.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.ProgressBars;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Tasks.Widgets
{
    /// <summary>
    /// Base class for the task widgets the user interacts with on a screen, 
    /// </summary>
	public class ScreenTaskWidget : TaskWidgetBase<TaskWidgetModel>
	{
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent CancelButton;

        [SerializeField]
        private AssetReference _cancelDialog;

        protected override IPromise InitializeData()
        {
            // The click handler is attached before the button is spawned, so the spawned button is
            // already wired.
            CancelButton.Parameters.Action = OnCancel;
            return Promise.Sequence(base.InitializeData, () => SpawnContentInLayout(CancelButton, CancelButton.Parameters));
        }

        protected virtual string SetPrimaryDescription()
        {
            return Model.ActiveTask.PrimaryLabelText;
        }

        protected virtual string SetSecondaryDescription()
        {
            return Model.ActiveTask.SecondaryLabelText;
        }

        private void OnCancel()
        {
            var affixes = Systems.Get<IAffixesHolder>().Affixes;
            var title = affixes.TaskCancelDialogTitle.Format(Model.ActiveTask.Type.ToLower());
            var message = affixes.TaskCancelDialogDescription.Format(Model.ActiveTask.Type.ToLower());
            
            // OnConfirmCancelDialog is passed as the dialog's confirm action, so closing the
            // dialog any other way leaves the task running.
            EventsManager.SendEvent(new OpenDialog().Set(_cancelDialog.AssetName, new DialogParameters(title, message, OnConfirmCancelDialog)));
        }

        /// <summary>
        /// Subclasses can override this to change what a confirmed cancel does.
        /// </summary>
        protected virtual void OnConfirmCancelDialog()
        {
            Model.ActiveTask.OnCancel();
        }
		
		/// <summary>
		/// Sends no click event here.
		/// </summary>
		protected override void OnHelp()
		{
			if (Model.ActiveTask is IAllianceHelpEligibleTask helpEligibleTask)
			{
				helpEligibleTask.DoTaskHelpAction();
			}
		}

		protected override void OnSpeedUp()
		{
			if (Model.ActiveTask is ISpeedUpEligibleTask speedUpTask)
			{
				speedUpTask.DoTaskSpeedupAction();
			}
		}

		protected override void OnView()
		{
			if (Model.ActiveTask is IViewableTask viewableTask)
			{
				viewableTask.DoTaskViewAction();
			}
		}
	}
}
