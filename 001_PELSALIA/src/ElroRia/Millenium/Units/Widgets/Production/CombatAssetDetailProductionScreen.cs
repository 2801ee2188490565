/*
 * Drives the detail screen for training units or building traps, extending the base asset detail
 * screen with Train, Train Now and go-to-requirement buttons plus a locked panel. InitializeData
 * assigns button actions and spawns the buttons and labels one after another, then runs base
 * initialization; OnInitialized fills the locked texts, shows either the locked or unlocked areas
 * and refreshes the buttons. Slider moves, stats updates and external set-quantity events all end
 * in UpdateButtons, which recomputes affordability, train time and instant cost for the chosen
 * count. Train either queues a request when a queue is free or offers to speed up the task closest
 * to expiring; Train Now first goes through the currency system.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.RequirementSystem;
using ElroRia.Millenium.Scripts.Units;
using ElroRia.Millenium.Scripts.Units.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.Units.Data;
using ElroRia.Millenium.Units.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Units.Widgets.Production
{
    public class CombatAssetDetailProductionScreen : CombatAssetDetailScreen
    {
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent TrainButton;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent TrainNowButton;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent GoToResearchButton;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent LockedDescriptionLabel;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent LockedDescriptionText;

        [SerializeField]
        [SlotConstrain(typeof(Widget))]
        private SlotContent LockAreaSlotContent;

        [SerializeField]
        private AssetReference _queueIsFullDialog;

        [SerializeField]
        private LocalizationKey _queueIsFullDialogTitleLocKey;

        [SerializeField]
        private LocalizationKey _queueIsFullDialogContentLocKey;

        [SerializeField]
        private AssetReference _timeSkipScreen;

        /// <summary>
        /// Actions are assigned before spawning because each spawn call is handed the button's
        /// Parameters, which hold the action. Promise.Sequence starts each step only after the
        /// previous one resolves, so base.InitializeData runs after all five widgets exist.
        /// </summary>
        protected override IPromise InitializeData()
        {
            TrainButton.Parameters.Action = OnTrain;
            TrainNowButton.Parameters.Action = OnTrainNow;
            GoToResearchButton.Parameters.Action = OnGotoFirstRequirement;

            return Promise.Sequence(
                () => SpawnContentInLayout(TrainNowButton, TrainNowButton.Parameters),
                () => SpawnContentInLayout(TrainButton, TrainButton.Parameters),
                () => SpawnContentInLayout(GoToResearchButton, GoToResearchButton.Parameters),
                () => SpawnContentInLayout(LockedDescriptionLabel, LockedDescriptionLabel.Parameters),
                () => SpawnContentInLayout(LockedDescriptionText, LockedDescriptionText.Parameters),
                () => base.InitializeData()
            );
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<StatsUpdatedEvent>(OnUpdateEvent).Add<SetCombatantsToTrainEvent>(OnSetCombatantsToTrainEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAll clears every listener added through this.Listeners(), including both
            // handlers registered in AddListeners.
            this.Listeners().RemoveAll();
        }

        private void OnSetCombatantsToTrainEvent(SetCombatantsToTrainEvent eventData)
        {
            var eventQuantity = Convert.ToSingle(eventData.SelectedCombatantsAmount);
            // Before initialization only the quantity is stored; the slider, buttons and
            // confirmation event are all skipped.
            if (!IsInitialized)
            {
                OneTimeInitialQuantitySliderValue = eventQuantity;
                return;
            }

            // The requested amount is capped at the slider maximum, then truncated by the long
            // casts; a request of 50 with a maximum of 30 sets the slider, the buttons and the
            // confirmation to 30.
            var sliderNewValue = Mathf.Min(eventQuantity, QuantitySliderAsInput.MaximumValue);
            QuantitySliderAsInput.CurrentValue = sliderNewValue;
            UpdateButtons((long)sliderNewValue);
            // The confirmation carries the clamped slider value, so listeners see the same number
            // the slider shows.
            EventsManager.SendEvent(new CombatantsToTrainSetEvent().Set((long)sliderNewValue));
        }

        /// <summary>
        /// Any GameEvent can route here; it re-reads slider limits first so UpdateButtons sees the
        /// current selection against the new limits.
        /// </summary>
        protected virtual void OnUpdateEvent<T>(T eventData) where T : GameEvent
        {
            UpdateSliderParams();
            UpdateButtons(SelectedUnitsCount);
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            LockedDescriptionLabel.As<LabelWidget>().SetText(CombatAssetSystem.GetName(Model.UnitId));
            LockedDescriptionText.As<LabelWidget>().SetText(Systems.Get<IAffixesHolder>().Affixes.Description.Format(CombatAssetWod.Name));
            SetupLockedStatus();
            UpdateButtons(SelectedUnitsCount);
        }

        private void OnGotoFirstRequirement()
        {
            // Without requirements there is nowhere to send the player, so the button does
            // nothing.
            if (CombatAssetWod.Requirements.Count <= 0)
            {
                return;
            }

            var requirementsSystem = Systems.Get<MillenniumRequirementsSystem>();
            var firstRequirement = CombatAssetWod.Requirements[0];
            // Only the first requirement is used, and only the two type strings below lead
            // anywhere; any other type leaves the screen unchanged.
            switch (requirementsSystem.GetRequirementType(firstRequirement))
            {
                case "haveResearch":
                    EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToResearch, firstRequirement.TargetId));
                    break;
                case "haveBuilding":
                    EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToCityEmptySpace, firstRequirement.TargetId));
                    break;
            }
        }

        /// <summary>
        /// With the defaults, an unlocked asset shows the slider and actions and hides the lock
        /// area, and a locked one the reverse; with useUnitLockStatus false all three areas take
        /// forcedActiveStatus.
        /// </summary>
        private void SetupLockedStatus(bool useUnitLockStatus = true, bool forcedActiveStatus = true)
        {
            var isLocked = CombatAssetSystem.IsLocked(Model.UnitId);
            _layoutInstance.GetSlot(QuantitySlider).gameObject.SetActive(useUnitLockStatus ? !isLocked : forcedActiveStatus);
            _layoutInstance.GetSlot(ActionsAreaSlotContent).gameObject.SetActive(useUnitLockStatus ? !isLocked : forcedActiveStatus);
            _layoutInstance.GetSlot(LockAreaSlotContent).gameObject.SetActive(useUnitLockStatus ? isLocked : forcedActiveStatus);
        }

        protected override void OnQuantitySliderValueChanged(float newValue)
        {
            base.OnQuantitySliderValueChanged(newValue);
            // Convert.ToInt64 on a float rounds to the nearest whole number with ties to even, so
            // 2.5 becomes 2 and 3.5 becomes 4; the same rounding is used for the event value.
            var newValueLong = Convert.ToInt64(newValue);
            UpdateButtons(newValueLong);
            EventsManager.SendEvent(new CombatantsToTrainSelectedEvent().Set(Convert.ToInt64(newValue)));
        }

        private void UpdateButtons(long selectedUnits)
        {
            var canSelectTrain = Systems.Get<MillenniumStatsSystem>().CanAffordResourceCosts(GetCosts((int)selectedUnits));
            // Train needs both an affordable cost and at least one unit, while Train Now below
            // only needs one unit, because its hard-currency cost is checked when it is clicked.
            TrainButton.As<DefaultButtonWidget>().Interactable = canSelectTrain && selectedUnits > 0;
            TrainButton.As<DefaultButtonWidget>()
                .SetInlineText(CombatAssetSystem.GetTrainTime(Model.UnitId, selectedUnits).ToTimeString());

            // The cost text is written into Parameters and reapplied so the button's inline text
            // shows the instant cost for the new count.
            TrainNowButton.Parameters.OptionalInlineText = CombatAssetSystem.GetInstantCosts(Model.UnitId, selectedUnits).ToQuantityString();
            TrainNowButton.As<DefaultButtonWidget>().ApplyParameters(TrainNowButton.Parameters);
            TrainNowButton.As<DefaultButtonWidget>().Interactable = selectedUnits > 0;
        }

        protected override long GetSliderCapacity()
        {
            var millenniumSystem = Systems.Get<MillenniumStatsSystem>();
            var capacity = (long)millenniumSystem.GetStatById(
                IsUnit ? millenniumSystem.StatsHelper.UnitTrainingCapacityWodId : millenniumSystem.StatsHelper.TrapCapacityWodId).Value;
            // Units use the training capacity stat as is; traps subtract capacity already in use,
            // so a capacity of 20 with 15 used gives 5, and 25 used gives -5, which the next line
            // clamps to 0.
            capacity -= IsUnit ? 0 : ((TrapsSystem)CombatAssetSystem).GetUsedCapacity();
            return Mathf.Max((int)capacity, 0);
        }

        protected override Dictionary<int, long> GetCosts(long amount)
        {
            return CombatAssetSystem.GetCosts(Model.UnitId, amount);
        }

        private void OnTrain()
        {
            var taskSystem = Systems.Get<ITaskSystem>();
            // A free queue of the current task type means the request can start now; the screen
            // closes after sending it.
            if (taskSystem.CountAvailableQueuesForType(TaskType.EnumToStringType(CurrentTaskType)) > 0)
            {
                SendRecruitmentRequest(false);
                EventsManager.SendEvent<CloseActiveScreen>(null);
                return;
            }

            var closestTask = CombatAssetSystem.ClosestTrainingTaskToExpire;
            // When every queue is busy, the dialog names the task closest to expiring and its
            // accept callback opens the time-skip screen for that task.
            var dp = new DialogParameters(
                _queueIsFullDialogTitleLocKey.Key,
                _queueIsFullDialogContentLocKey.Text(closestTask.Name),
                OnAcceptSpeedupCurrentTask, null, null);
            EventsManager.SendEvent(new OpenDialog().Set(_queueIsFullDialog.AssetName, dp, false));
        }

        private void OnTrainNow()
        {
            // The success callback runs only if the currency system lets the hard-currency action
            // go ahead; the action type depends on whether the asset is a unit or a trap.
            Systems.Get<CurrencySystem>().TryHardCurrencyActionWithCost(
                CombatAssetSystem.GetInstantCosts(Model.UnitId, SelectedUnitsCount),
                () =>
                {
                    SendRecruitmentRequest(true);
                    EventsManager.SendEvent<CloseActiveScreen>(null);
                },
                IsUnit
                    ? HardCurrencyActionType.TrainNow
                    : HardCurrencyActionType.BuildNow
            );
        }

        private void SendRecruitmentRequest(bool isInstant)
        {
            // The quantity is read from SelectedUnitsCount at the moment of sending, not from the
            // value shown when the dialog or button was set up.
            var quantityItemWod = new QuantityItemWod()
            {
                _id = Model.UnitId,
                _quantity = SelectedUnitsCount
            };

            if (IsUnit)
            {
                EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(quantityItemWod, isInstant));
            }
            else
            {
                EventsManager.SendEvent(new TrapsConstructionEvent().Set(quantityItemWod, isInstant));
            }
        }

        private void OnAcceptSpeedupCurrentTask()
        {
            // The closest task is read again on accept rather than kept from when the dialog
            // opened; if none is found, no screen opens.
            var closestTask = CombatAssetSystem.ClosestTrainingTaskToExpire;
            if (closestTask != null)
            {
                EventsManager.SendEvent(new OpenScreen().Set(
                    _timeSkipScreen.AssetName,
                    new ConsumableUseTimeSkipScreenParameters().Set(closestTask),
                    -1
                ));
            }
        }
    }
}
