/*
 * Shows one task requirement as a description, a remaining-time label, a task icon and a single
 * action button whose role follows the task's state. ApplyParameters stores the model, caches its
 * active task, starts or stops a timed refresh loop and refreshes at once. Refresh chooses the
 * action type again, rewrites the time text and icon, and reapplies the button look for that type.
 * Pressing the button goes through a dictionary built in Awake that either sends a free time-skip
 * event, opens a time-skip screen, or asks the alliance for help.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
	public class TaskRequirementEntry : ListEntry<TaskRequirementEntryParameters>
	{
		/// <summary>
		/// Handed to CreateUpdateHandler with Refresh; it sets how often the countdown text, icon
		/// and button are recomputed.
		/// </summary>
		private const float UPDATE_FREQUENCY = 1f;

		[SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent TaskIcon;
		[SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent DefaultBackground;
		[SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent FreeButton;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent DescriptionLabel;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent DetailsLabel;

		/// <summary>
		/// Localized template that receives the remaining time as a formatted string in
		/// CreateTimeDetailsText.
		/// </summary>
		[SerializeField] private LocalizationKey _availableInLocKey;
		/// <summary>
		/// Only its asset name is used, as the screen opened by OnSpeedUp.
		/// </summary>
		[SerializeField] private AssetReference _timeSkipScreen;
		/// <summary>
		/// Button parameters indexed by action type; SetButtonParameters applies a clone of the
		/// entry, not the stored one.
		/// </summary>
		[SerializeField] protected TaskActionButtonParameters TaskActionButtonParameters;

		UpdateHandler _updateHandler;
		/// <summary>
		/// Cached from the model in ApplyParameters; it gates the update loop and the time text,
		/// while the icon and the action choice read Model.ActiveTask directly.
		/// </summary>
		private ITask _activeTask;
		/// <summary>
		/// Filled in Awake; View has no entry, so OnAction does nothing in that state.
		/// </summary>
		private Dictionary<TaskActionType, Action> _actions;
		private TaskActionType _currentTask;

		/// <summary>
		/// The action type is chosen first, but the button look is only applied in OnInitialized
		/// once the slots exist; the icon falls back to the "Unknown" sprite id when there is no
		/// task, and all five slots spawn together.
		/// </summary>
		protected override IPromise InitializeData()
		{
			_currentTask = GetCurrentActionType();
			
			DescriptionLabel.Parameters.Text = Model.Description;
			DetailsLabel.Parameters.Text = CreateTimeDetailsText();
			FreeButton.Parameters.Action = OnAction;
			
			TaskIcon.Parameters.SpriteId = Model.ActiveTask != null ? Model.ActiveTask.IconSprite : "Unknown";
			return Promise.All(
				SpawnContentInLayout(DescriptionLabel, DescriptionLabel.Parameters),
				SpawnContentInLayout(DetailsLabel, DetailsLabel.Parameters),
				SpawnContentInLayout(FreeButton, FreeButton.Parameters),
				SpawnContentInLayout(TaskIcon, TaskIcon.Parameters),
				SpawnContentInLayout(DefaultBackground, DefaultBackground.Parameters));
		}


		/// <summary>
		/// Both the handler and the dictionary must exist before HandleUpdateLoop, RemoveListeners
		/// or OnAction run, since those use them without null checks.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			
			_updateHandler = this.CreateUpdateHandler(Refresh, UPDATE_FREQUENCY);
			_actions = new Dictionary<TaskActionType, Action>()
			{
				{TaskActionType.Help, OnHelp},
				{TaskActionType.SpeedUp, OnSpeedUp},
				{TaskActionType.Free, OnFree},
			};
		}

		/// <summary>
		/// With the children spawned, the button can take the look for the current action and the
		/// loop can start or stop.
		/// </summary>
		public override void OnInitialized()
		{
			base.OnInitialized();
			SetButtonParameters();
			HandleUpdateLoop();
		}

		/// <summary>
		/// Stops the timed Refresh so it no longer runs once listeners are removed.
		/// </summary>
		protected override void RemoveListeners()
		{
			_updateHandler.StopUpdate();
			base.RemoveListeners();
		}

		/// <summary>
		/// Priority is Free, then Help, then SpeedUp, and View with no task; a task that is both
		/// free to skip and help-eligible yields Free, and one that already requested help falls
		/// through to SpeedUp.
		/// </summary>
		private TaskActionType GetCurrentActionType()
		{
			var activeTask = Model.ActiveTask;
			if (activeTask != null)
			{
				var freeSkippableTask = activeTask as IFreeSkippableTask;
				if (freeSkippableTask != null && freeSkippableTask.IsFreeToSkip)
				{
					return TaskActionType.Free;
				}

				var helpEligibleTask = activeTask as IAllianceHelpEligibleTask;
				if (helpEligibleTask != null && helpEligibleTask.CanRequestHelp && !helpEligibleTask.HasRequestedHelp)
				{
					return TaskActionType.Help;
				}

				return TaskActionType.SpeedUp;
			}

			return TaskActionType.View;
		}

		protected void OnAction()
		{
			if (_actions.ContainsKey(_currentTask))
			{
				_actions[_currentTask].Invoke();
			}
		}

		/// <summary>
		/// UpdateActiveTask must precede HandleUpdateLoop because the loop decision reads
		/// _activeTask; the final Refresh updates the widgets right away instead of waiting for the
		/// next tick.
		/// </summary>
		public override void ApplyParameters(TaskRequirementEntryParameters parameters)
		{
			Model = parameters;
			base.ApplyParameters(parameters);

			UpdateActiveTask();
			HandleUpdateLoop();
			Refresh();
		}

		/// <summary>
		/// Skips the update while the button slot holds no DefaultButtonWidget.
		/// </summary>
		protected void SetButtonParameters()
		{
			if (FreeButton.As<DefaultButtonWidget>() != null)
			{
				DefaultButtonParameters parameters = TaskActionButtonParameters[_currentTask].Clone();
				FreeButton.As<DefaultButtonWidget>().ApplyParameters(parameters);
			}
		}

		/// <summary>
		/// The loop runs only while a task is cached and the GameObject itself is active; otherwise
		/// it is stopped.
		/// </summary>
		private void HandleUpdateLoop()
		{
			if (_activeTask != null && this.gameObject.activeSelf)
			{
				_updateHandler.StartUpdate(0);
			}
			else
			{
				_updateHandler.StopUpdate();
			}
		}

		private void UpdateActiveTask()
		{
			_activeTask = Model.ActiveTask;
		}

		/// <summary>
		/// Works on the already spawned label and image widgets, so it must not run before
		/// InitializeData has finished.
		/// </summary>
		private void Refresh()
		{
			_currentTask = GetCurrentActionType();

			DetailsLabel.Parameters.Text = CreateTimeDetailsText();
			DetailsLabel.As<LabelWidget>().ApplyParameters(DetailsLabel.Parameters);
			
			TaskIcon.Parameters.SpriteId = Model.ActiveTask != null ? Model.ActiveTask.IconSprite : "Unknown";
			TaskIcon.As<ImageWidget>().SetSprite(TaskIcon.Parameters.SpriteId);
			
			SetButtonParameters();
		}
		/// <summary>
		/// Seconds are truncated before formatting, so 90.7 seconds is shown as 90; with no cached
		/// task the label is empty.
		/// </summary>
		private string CreateTimeDetailsText()
		{
			return _activeTask == null
				? string.Empty
				: Systems.Get<LocalizationSystem>().Text(_availableInLocKey, ((int)_activeTask.SecondsLeft).ToTimeString());
		}

		private void OnFree()
		{
			EventsManager.SendEvent(new TimeSkipTaskEvent().Set(Model.ActiveTask));
		}

		/// <summary>
		/// The task is fetched again from MillenniumTaskSystem by UniqueId, and that instance is
		/// what the time-skip screen receives.
		/// </summary>
		private void OnSpeedUp()
		{
			ITask selectedTask = Systems.Get<MillenniumTaskSystem>().GetActiveTaskById(Model.ActiveTask.UniqueId);
			EventsManager.SendEvent(new OpenScreen().Set(_timeSkipScreen.AssetName,
				new ConsumableUseTimeSkipScreenParameters().Set(selectedTask), -1));
		}

		/// <summary>
		/// Help is requested with UniqueIdPerType rather than UniqueId, together with the player's
		/// alliance id.
		/// </summary>
		private void OnHelp()
		{
			EventsManager.SendEvent(new SeekForAllianceHelpEvent().Set(Systems.Get<AllianceSystem>().AllianceId,
				Model.ActiveTask.UniqueIdPerType));
		}
	}
}
