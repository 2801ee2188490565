/*
 * Drives the task progress widget shown on a time-skip use screen. InitializeData captures the
 * active task, keeps it as a free-skip task if it supports that, and spawns the title and
 * countdown labels. Each UpdateTaskWidget pass refreshes the bar and updates the button's inline
 * cost when the action type changes. It also updates or hides the free-skip countdown, then closes
 * the screen if the task is gone or finished. Speeding up pays the instant skip cost before
 * skipping, and a free skip forces the close. Whether only the time-skip screen closes or the
 * whole active screen does depends on the task's Type.
 */
using System.Collections.Generic;
using ElroRia.Millenium.UI.Widgets.ProgressBars;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Widgets;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets
{
    public class ConsumableUseTimeSkipProgressionBar : TaskWidgetBase<TaskWidgetModel>
    {
        [SerializeField] [SlotConstrainAttribute(typeof(LabelWidget))] protected LabelSlotContent Title;
        [SerializeField] [SlotConstrainAttribute(typeof(LabelWidget))] protected LabelSlotContent FreeSkipInLabel;
        [SerializeField] private LocalizationKey _freeSkipInTimeLocKey;
        
        protected override bool ShowSecondaryProgressBar => true;
        
        /// <summary>
        /// Task Type strings whose close sends CloseScreen for the time-skip screen only, instead
        /// of CloseActiveScreen.
        /// </summary>
        [SerializeField] private List<string> _taskOnlyCloseUseScreen = new List<string>();

        private ITask _currentTask;
        /// <summary>
        /// Null when the task cannot be skipped for free, or once the free-skip threshold has been
        /// reached; while null the countdown label stays hidden.
        /// </summary>
        private IFreeSkippableTask _freeeSkipTask;

        protected override IPromise InitializeData()
        {
            Title.Parameters.Text = Model.ActiveTask.SecondaryLabelText;
            _currentTask = Model.ActiveTask;
            // The cast gives null for tasks that do not implement IFreeSkippableTask.
            _freeeSkipTask = _currentTask as IFreeSkippableTask;

            
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(FreeSkipInLabel, FreeSkipInLabel.Parameters));
        }
        
        public void RefreshCompleteButtonText()
        {
            if (Model.ActiveTask != null)
            {
                DefaultButtonParameters parameters = TaskActionButtonParameters[CurrentActionType].Clone();
                // Free and Help actions show no number; any other action shows the localized
                // instant skip cost for the active task.
                parameters.OptionalInlineText = CurrentActionType == TaskActionType.Free ||  CurrentActionType == TaskActionType.Help ? string.Empty :  Systems.Get<LocalizationSystem>().Number(Systems.Get<ConsumablesSystem>().GetInstantTimeSkipCost(Model.ActiveTask));
                SetButtonParameters(parameters);
            }
        }

        protected override void UpdateTaskWidget()
        {
            if (OriginalModel != null)
            {
                TaskProgressBar.UpdateProgressBar();

                // The button is rebuilt only when the action type changes, not on every update.
                if (Model.ActiveTask != null && CurrentActionType != GetCurrentActionType())
                {
                    CurrentActionType = GetCurrentActionType();
                    RefreshCompleteButtonText();
                }

                if (Model.ActiveTask != null && _freeeSkipTask != null && !_freeeSkipTask.IsFreeToSkip)
                {
                    // Example: with 300 seconds left and free skip at 120, the label shows 180
                    // seconds; once the difference reaches 0 or less, the task reference is
                    // dropped and the label is hidden from then on.
                    long remainingTimeToFreeSkip = Model.ActiveTask.SecondsLeft - _freeeSkipTask.FreeSkipAtSecondsLeft;
                    if (remainingTimeToFreeSkip <= 0)
                    {
                        _freeeSkipTask = null;
                    }
                    else
                    {
                        FreeSkipInLabel.As<LabelWidget>().SetText(_freeSkipInTimeLocKey, remainingTimeToFreeSkip.ToTimeString());
                    }
                }

                FreeSkipInLabel.As<LabelWidget>().Visible = _freeeSkipTask != null && !_freeeSkipTask.IsFreeToSkip;
                
                // Called on every update, but it closes only once the task is null or finished.
                CloseScreen();
            }
        }
        
        protected override void OnSpeedUp()
        {
            Complete();
        }

        private void Complete()
        {
            double finalCost = Systems.Get<ConsumablesSystem>().GetInstantTimeSkipCost(Model.ActiveTask);
            // The cost is read before the currency call, and the skip and close run inside the
            // callback passed to TryHardCurrencyActionWithCost.
            Systems.Get<CurrencySystem>().TryHardCurrencyActionWithCost(finalCost, () =>
            {
                // The cast skips tasks that do not implement IHardCurrencySkippableTask;
                // CloseScreen still runs but acts only if the task is null or finished.
                ITask timer = Model.ActiveTask;
                (timer as IHardCurrencySkippableTask)?.HardCurrencySkip();
                CloseScreen();
            }, HardCurrencyActionType.CompleteProcess);
        }

        protected override void OnFree()
        {
            base.OnFree();
            // Forced close, whatever state the task is in.
            CloseScreen(true);
        }

        public void SetSecondaryProgressbarValue(float value)
        {
            ProgressBar.As<TaskProgressBar>().SetSecondaryProgressbar(value);
        }

        protected override void OnHelp()
        {
        }

        private bool OnlyCloseUseScreen()
        {
            for (int i = 0; i < _taskOnlyCloseUseScreen.Count; i++)
            {
                // Compares against the task captured in InitializeData, so InitializeData must
                // have run before any close.
                if (_taskOnlyCloseUseScreen[i] == _currentTask.Type)
                {
                    return true;
                }
            }
            return false;
        }
        
        private void CloseScreen(bool closeForce = false)
        {
            if (Model.ActiveTask == null || Model.ActiveTask.IsFinished || closeForce)
            {
                if (OnlyCloseUseScreen())
                {
                    EventsManager.SendEvent(new CloseScreen().Set(Systems.Get<MillenniumTaskSystem>().TimeSkipScreen.AssetName));
                }
                else
                {
                    EventsManager.SendEvent<CloseActiveScreen>(null);
                }
            }
        }
    }
}
