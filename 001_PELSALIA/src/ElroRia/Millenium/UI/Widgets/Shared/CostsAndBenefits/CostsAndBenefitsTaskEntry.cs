/*
 * A list entry that shows one task's description, remaining time and icon, with a single button
 * whose action depends on the task's state. ApplyParameters and OnInitialized store the model's
 * active task and start or stop a periodic Refresh. Refresh picks the action type again, rewrites
 * the time label and icon, and reapplies the button parameters. Pressing the button looks up the
 * current action type in a dictionary built in Awake, which sends an event to skip, speed up or
 * request alliance help.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
    public class CostsAndBenefitsTaskEntry : ListEntry<CostsAndBenefitsTaskEntryParameters>
    {
        /// <summary>
        /// Interval passed to CreateUpdateHandler, which schedules Refresh.
        /// </summary>
        private const float UPDATE_FREQUENCY = 1;
        
        [SlotConstrain(typeof(ImageWidget)), SerializeField]
        protected ImageSlotContent TaskIcon = default;
        
        [SlotConstrain(typeof(DefaultButtonWidget)), SerializeField]
        protected DefaultButtonSlotContent FreeButton = default;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent DescriptionLabel = default;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent DetailsLabel = default;

        [SerializeField] private LocalizationKey _availableInLocKey;
        [SerializeField] private AssetReference _timeSkipScreen;

        [SerializeField] protected TaskActionButtonParameters TaskActionButtonParameters = default;
        
        private UpdateHandler _updateHandler;
        /// <summary>
        /// Copy of Model.ActiveTask. While it is null, the time text is empty and the refresh loop
        /// stays stopped.
        /// </summary>
        private ITask _activeTask;
        /// <summary>
        /// Built in Awake. OnAction needs Awake to have run before any press.
        /// </summary>
        private Dictionary<TaskActionType, Action> _actions;
        /// <summary>
        /// Action chosen by GetCurrentActionType. Refresh recomputes it, so the button follows the
        /// task's state.
        /// </summary>
        private TaskActionType _currentTask;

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
                SpawnContentInLayout(TaskIcon, TaskIcon.Parameters));
        }

        protected override void Awake()
        {
            base.Awake();
            _updateHandler = this.CreateUpdateHandler(Refresh, UPDATE_FREQUENCY);
            _actions = new Dictionary<TaskActionType, Action>
            {
                {TaskActionType.Help, OnHelp},
                {TaskActionType.SpeedUp, OnSpeedUp},
                {TaskActionType.Free, OnFree},
            };
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            UpdateActiveTask();
            SetButtonParameters();
            HandleUpdateLoop();
        }

        protected override void RemoveListeners()
        {
            // Stops the periodic Refresh so it cannot run after the entry drops its listeners.
            _updateHandler.StopUpdate();
            base.RemoveListeners();
        }

        /// <summary>
        /// Priority is a free skip, then help if it is allowed and not yet requested, then speed
        /// up. Example: a task that is not free, with CanRequestHelp true and HasRequestedHelp
        /// true, gets SpeedUp. With no task the result is View.
        /// </summary>
        private TaskActionType GetCurrentActionType()
        {
            if (Model.ActiveTask != null)
            {
                if (Model.ActiveTask.IsFreeToSkip)
                {
                    return TaskActionType.Free;
                }
                else if (Model.ActiveTask.CanRequestHelp && !Model.ActiveTask.HasRequestedHelp)
                {
                    return TaskActionType.Help;
                }
                else
                {
                    return TaskActionType.SpeedUp;
                }
            }
            return TaskActionType.View;
        }

        protected void OnAction()
        {
            // View has no handler in _actions, so a press with no active task does nothing.
            if(_actions.ContainsKey(_currentTask))
                _actions[_currentTask].Invoke();
        }

        public override void ApplyParameters(CostsAndBenefitsTaskEntryParameters parameters)
        {
            // Model is assigned before anything else, so UpdateActiveTask and Refresh read the new
            // parameters.
            Model = parameters;
            base.ApplyParameters(parameters);
            UpdateActiveTask();
            HandleUpdateLoop();
            Refresh();
        }

        protected void SetButtonParameters()
        {
            if (FreeButton.As<DefaultButtonWidget>() != null)
            {
                // The entry for the current action type is cloned from the serialized table before
                // it is applied. The whole step is skipped when the slot holds no
                // DefaultButtonWidget.
                var buttonParameters = TaskActionButtonParameters[_currentTask].Clone();
                FreeButton.As<DefaultButtonWidget>().ApplyParameters(buttonParameters);
            }
        }

        private void HandleUpdateLoop()
        {
            // The loop runs only while a task exists and the GameObject itself is active.
            // Otherwise it is stopped.
            if (_activeTask != null && gameObject.activeSelf)
            {
                _updateHandler.StartUpdate(0f);
            }else
            {
                _updateHandler.StopUpdate();
            }
        }

        private void UpdateActiveTask()
        {
            _activeTask = Model.ActiveTask;
        }

        private void Refresh()
        {
            _currentTask = GetCurrentActionType();
            DetailsLabel.Parameters.Text = CreateTimeDetailsText();
            DetailsLabel.As<LabelWidget>().ApplyParameters(DetailsLabel.Parameters);
            TaskIcon.Parameters.SpriteId = Model.ActiveTask != null ? Model.ActiveTask.IconSprite : "Unknown";
            TaskIcon.As<ImageWidget>().SetSprite(TaskIcon.Parameters.SpriteId);
            SetButtonParameters();
        }

        private string CreateTimeDetailsText()
        {
            // TimeLeft is cast to int before formatting, so 59.9 is shown as 59.
            return _activeTask == null ? string.Empty : Systems.Get<LocalizationSystem>().Text(_availableInLocKey, ((int)_activeTask.TimeLeft).ToTimeString());
        }

        private void OnFree()
        {
            // The handlers read Model.ActiveTask directly. They are reachable only through Free,
            // SpeedUp or Help, which GetCurrentActionType returns only when a task exists.
            EventsManager.SendEvent(new TimeSkipTaskEvent().Set(Model.ActiveTask.Type));
        }

        private void OnSpeedUp()
        {
            // The task is fetched from MillenniumTaskSystem by type, and that instance is handed
            // to the time-skip screen's parameters.
            var task = Systems.Get<MillenniumTaskSystem>().GetTaskByType(Model.ActiveTask.Type);
            EventsManager.SendEvent(new OpenScreen().Set(_timeSkipScreen.AssetName, new ConsumableUseTimeSkipScreenParameters().Set(task)));
        }

        private void OnHelp()
        {
            // The help request carries the player's current alliance id and the task's id.
            EventsManager.SendEvent(new SeekForAllianceHelpEvent().Set(Systems.Get<AllianceSystem>().AllianceId, Model.ActiveTask.Id));
        }
    }
}
