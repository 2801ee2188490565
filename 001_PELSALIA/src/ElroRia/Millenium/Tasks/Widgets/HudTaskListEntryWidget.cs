/*
 * Shows one task in a HUD list, with a task icon added to the progress bar and action button that
 * the base class spawns. InitializeData sets the icon sprite first, then runs the base spawning
 * ahead of spawning the icon. OnDataChanged keeps the sprite in step with the current task. The
 * Help, SpeedUp and View handlers run the task's own action only when the task implements the
 * matching interface. Each handler then sends a click event carrying the task's WodItemId, whether
 * or not that action ran.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Scripts.Tasks.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Tasks.Widgets
{
	public class HudTaskListEntryWidget : TaskWidgetBase<TaskWidgetModel>
	{
		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]		
		protected ImageSlotContent TaskIcon;
		
		[SerializeField]
		protected ColorReference ProgressBarBackgroundColor;
		
		[SerializeField]
		protected ColorReference ProgressBarFillColor;
		
		[SerializeField, Tooltip("Text to display on the action button while waiting for a response from the server after the action has been performed")]
		private LocalizationKey _waitForServerResponseLocKey;
		
		protected override IPromise InitializeData()
		{
            // The sprite id goes into the slot parameters before spawning, so the icon appears
            // with the right sprite without a later update.
            TaskIcon.Parameters.SpriteId = Model.ActiveTask.IconSprite;

            return Promise.Sequence(base.InitializeData, SpawnTaskIcon);
		}
        
        private IPromise SpawnTaskIcon()
        {
            return SpawnContentInLayout(TaskIcon, TaskIcon.Parameters);
        }

        protected override IPromise OnDataChanged()
        {
			if (Model != null && Model.ActiveTask != null)
			{
				// As returns null until the icon has been spawned, and the null check covers that
				// case.
				var icon = TaskIcon.As<ImageWidget>();
				if (icon != null)
				{
					icon.SetSprite(Model.ActiveTask.IconSprite);
				}
			}

			return base.OnDataChanged();
        }

        protected override void OnHelp()
        {
	        if (Model.ActiveTask is IAllianceHelpEligibleTask helpEligibleTask)
	        {
		        var actionButton = Action.As<DefaultButtonWidget>();
		        if (actionButton != null)
		        {
			        // The button is locked and shows the waiting text until the task reports
			        // HasRequestedHelp. At that point the base SetAction sees a different action
			        // type and applies that type's button parameters.
			        actionButton.Interactable = false;
			        actionButton.SetText(_waitForServerResponseLocKey);
		        }
		        
		        helpEligibleTask.DoTaskHelpAction();
	        }
	        
	        // This requires a non-null ActiveTask, because WodItemId is read even when the task is
	        // not help-eligible.
	        EventsManager.SendEvent(new OnTaskListEntryWidgetClickedEvent().Set(OnTaskListEntryWidgetClickedEvent.TaskAssociatedAction.AllianceHelp, Model.ActiveTask.WodItemId));
        }

        protected override void OnSpeedUp()
        {
	        if (Model.ActiveTask is ISpeedUpEligibleTask speedUpTask)
	        {
		        speedUpTask.DoTaskSpeedupAction();
	        }
	        EventsManager.SendEvent(new OnTaskListEntryWidgetClickedEvent().Set(OnTaskListEntryWidgetClickedEvent.TaskAssociatedAction.SpeedUp, Model.ActiveTask.WodItemId));
        }

        protected override void OnView()
        {
	        if (Model.ActiveTask is IViewableTask viewableTask)
	        {
		        viewableTask.DoTaskViewAction();
	        }
	        EventsManager.SendEvent(new OnTaskListEntryWidgetClickedEvent().Set(OnTaskListEntryWidgetClickedEvent.TaskAssociatedAction.View, Model.ActiveTask.WodItemId));
        }

        public Widget GetActionWidget()
        {
	        return Action.contentInstance;
        }
	}
}
