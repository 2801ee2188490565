/*
 * Shared tab for building or upgrading a structure: it shows requirements and costs, rewards and
 * abilities, and two buttons, a timed build that uses a "BUILDING" task queue and an instant build
 * paid in hard currency. Subclasses choose the target through BuildingId and PrevBuildingId.
 * InitializeData computes costs and slot parameters, spawns the four slots one after another, then
 * PostInit caches the list widgets and sets button states. After that, the listened game events
 * rebuild costs, requirements and rewards in place, and an update handler periodically refreshes
 * the instant price text between OnInitialized and RemoveListeners.
 */
using System;
using ElroRia.Millenium.Buildings.Widgets;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Millenium.Inventory.Events;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Buildings.Widgets.ConstructionAndUpgrade
{
    using System.Collections.Generic;
    using UnityEngine;

    public class BuildingConstructionAndUpgradeTab<T> : TabWidget<T> where T : BuildingScreenParameters, new()
    {
        [SerializeField]
        [SlotConstrain(typeof(RewardListWidget))]
        protected RewardListSlotContent RewardList;

        [SerializeField]
        [SlotConstrain(typeof(RequirementListWidget))]
        protected RequirementListSlotContent RequirementList;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent InstantAction;
        
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent TimedAction;
        
        /// <summary>
        /// Null until PostInit; UpdateActionButtons treats a missing requirement widget as "buttons
        /// disabled".
        /// </summary>
        protected RequirementListWidget _requirementListWidget;
        protected RewardListWidget _rewardListWidget;

        /// <summary>
        /// Created in Awake, started in OnInitialized and stopped in RemoveListeners.
        /// </summary>
        private UpdateHandler _updateHandler;
        /// <summary>
        /// Refilled by UpdateBuildingCosts and handed unchanged to the requirement list as its
        /// Costs.
        /// </summary>
        private List<IQuantityItemWod> _buildingCosts;
        
        /// <summary>
        /// Gates only the instant button; false only when a millennium-currency cost is present and
        /// RequirementsSystem reports it unmet.
        /// </summary>
        private bool _isMillenniumCostFullfilled;
        /// <summary>
        /// Interval handed to the update handler for the instant price refresh.
        /// </summary>
        private const float UPDATE_FREQUENCY = 1.0f;
        
        /// <summary>
        /// -1 marks "not yet resolved"; Dispose sets it back so a reused tab resolves its building
        /// again.
        /// </summary>
        protected int _buildingId = -1;
        private MillenniumBuildingSystem _buildingSystem;
        private ITaskSystem _taskSystem;
        protected virtual int BuildingId => _buildingId;
        /// <summary>
        /// -1 in the base; the upgrade tab returns the current building so GetIncrementalAbilities
        /// lists only what the next level adds.
        /// </summary>
        protected virtual int PrevBuildingId => -1;
        
        /// <summary>
        /// Looked up on first use and cached in _buildingSystem.
        /// </summary>
        private MillenniumBuildingSystem BuildingSystem
        {
            get
            {
                if (_buildingSystem == null)
                {
                    _buildingSystem = Systems.Get<MillenniumBuildingSystem>();
                }
                return _buildingSystem;
            }
        }
        
        public ITaskSystem TaskSystem
        {
            get
            {
                if (_taskSystem == null)
                {
                    _taskSystem = Systems.Get<ITaskSystem>();
                }
                return _taskSystem;
            }
        }
        
        private RewardListParameters CreateRewardListParams()
        {
            // Queue type "BUILDING" matches the queue count checked for the timed button.
            return new RewardListParameters
            {
                Rewards = BuildingSystem.GetBuildingRewards(BuildingId),
                Abilities = BuildingSystem.GetIncrementalAbilities(PrevBuildingId, BuildingId),
                QueueTaskType = "BUILDING"
            };
        }

        private RequirementListParameters CreateRequirementParams()
        {
            // StatusUpdatedCallback lets the requirement widget re-run UpdateActionButtons when
            // its status changes. Costs is read from _buildingCosts, so UpdateBuildingCosts must
            // run first or the costs are null or stale.
            return new RequirementListParameters
            {
                Requirements = BuildingSystem.GetBuildingRequirements(BuildingId),
                Costs = _buildingCosts,
                StatusUpdatedCallback = UpdateActionButtons,
                QueueTaskType = "BUILDING"
            };
        }

        private void UpdateBuildingCosts()
        {
            // Defaults to true, so a building without a millennium cost, or a null
            // MillenniumWodId, never blocks the instant button.
            _isMillenniumCostFullfilled = true;
            _buildingCosts = BuildingSystem.GetBuildingCosts(BuildingId);
            
            // Becaue of the widget listeners are not yet initialized at this point ->
            // I need to check if millennium is enough to do the next building
            var millenniumWod = Systems.Get<CurrencySystem>().MillenniumWodId;
            if (millenniumWod != null)
            {
                for (int i = 0; i < _buildingCosts.Count; i++)
                {
                    IQuantityItemWod cost = _buildingCosts[i];
                    // Only the millennium entry is checked; for costs [wood, millennium] the wood
                    // line is ignored here. If the currency appears twice, the last entry decides.
                    if (cost.Id == millenniumWod.Id)
                    {
                        _isMillenniumCostFullfilled = Systems.Get<RequirementsSystem>().GetFulfilled(cost);
                    }
                }
            }
        }

        protected override IPromise InitializeData()
        {
            // Must run before CreateRequirementParams because it fills _buildingCosts.
            UpdateBuildingCosts();
            
            RequirementList.Parameters = CreateRequirementParams();
            RewardList.Parameters = CreateRewardListParams();

            InstantAction.Parameters.Action = OnInstantActionClicked;
            // The price and time texts are set now so both buttons spawn already labelled.
            InstantAction.Parameters.OptionalInlineText = GetInstantActionButtonInlineText();

            TimedAction.Parameters.Action = OnTimedActionClicked;
            TimedAction.Parameters.OptionalInlineText = GetTimedActionButtonInlineText();

            // Sequence spawns each slot after the previous one. PostInit runs only once all four
            // exist, so As<> can return the widgets.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(RequirementList, RequirementList.Parameters),
                () => SpawnContentInLayout(RewardList, RewardList.Parameters),
                () => SpawnContentInLayout(InstantAction, InstantAction.Parameters),
                () => SpawnContentInLayout(TimedAction, TimedAction.Parameters)
            ).Then(PostInit);
        }

        protected void PostInit()
        {
            _requirementListWidget = RequirementList.As<RequirementListWidget>();
            _rewardListWidget = RewardList.As<RewardListWidget>();
            // Button states depend on AreRequirementsMet and AreCostsMet from the requirement
            // widget, which only exists from this point.
            UpdateActionButtons();
        }

        protected override void Awake()
        {
            base.Awake();

            // Created in Awake so the handler already exists when OnInitialized starts it.
            _updateHandler = this.CreateUpdateHandler(RefreshHardCurrencyCostCoroutine, UPDATE_FREQUENCY);
        }

        #region Overrides of TabWidget

        public override void OnInitialized()
        {
            base.OnInitialized();
            
            // Starts the periodic price refresh only after the button widgets exist.
            _updateHandler.StartUpdate(0);
        }

        public override void Dispose()
        {
            // Clearing the cached id before base disposal makes the construction tab read
            // Model.BuildingId again on its next use.
            _buildingId = -1;
            base.Dispose();
        }

        #endregion

        protected override void AddListeners()
        {
            base.AddListeners();

            // Cancelled construction, stat, building and inventory changes can all alter costs,
            // requirements or queue availability, so each triggers the same full refresh.
            this.Listeners()
                .Add<ConstructionCancelSuccessEvent>(OnUpdateNeeded)
                .Add<StatsUpdatedEvent>(OnUpdateNeeded)
                .Add<BuildingsUpdatedEvent>(OnUpdateNeeded)
                .Add<PlayerInventoryUpdatedEvent>(OnUpdateNeeded);
        }

        private void OnUpdateNeeded(GameEvent gameEvent)
        {
            UpdateBuildingCosts();
            // Costs are recomputed first, then the existing widgets are updated in place rather
            // than respawned, and the buttons are re-evaluated last.
            _requirementListWidget.UpdateData(CreateRequirementParams());
            _rewardListWidget.UpdateData(CreateRewardListParams());
            UpdateActionButtons();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            
            // RemoveAll clears every listener registered on this widget. The price refresh is also
            // stopped, so no updates arrive while listeners are off.
            this.Listeners().RemoveAll();
            _updateHandler.StopUpdate();
        }

        #region ButtonActions

        protected virtual void ExecuteTimedAction()
        {
            // Sends the slot and target building; the instant variant sends the same event with
            // true as a third argument.
            EventsManager.SendEvent(new ConstructBuildingEvent().Set(Model.BuildingSlotId, BuildingId));
        }

        protected virtual void ExecuteInstantAction()
        {
            EventsManager.SendEvent(new ConstructBuildingEvent().Set(Model.BuildingSlotId, BuildingId, true));
        }

        private void OnTimedActionClicked()
        {
            // Both buttons are disabled while the queue flow is pending. They are recomputed by
            // OnTaskQueueConfirm or OnTaskQueueCancel through UpdateActionButtons.
            TimedAction.As<DefaultButtonWidget>().Interactable = false;
            InstantAction.As<DefaultButtonWidget>().Interactable = false;
            
            // The requirement widget runs the task-queue flow with ExecuteTimedAction and the
            // confirm and cancel callbacks.
            _requirementListWidget.PerformTaskQueueAction(ExecuteTimedAction, OnTaskQueueConfirm, OnTaskQueueCancel);
        }
        
        protected void OnTaskQueueConfirm()
        {
            UpdateActionButtons();
        }
        
        protected void OnTaskQueueCancel()
        {
            UpdateActionButtons();
        }

        private void OnInstantActionClicked()
        {
            // The current instant price is read again at click time and passed with
            // ExecuteInstantAction to the currency system's hard-currency action.
            Systems.Get<CurrencySystem>().TryHardCurrencyActionWithCost(GetInstantPrice(), ExecuteInstantAction,
                HardCurrencyActionType.UpgradeNow);
        }

        /// <summary>
        /// Set the interactable state and inline text of the instant and timed action buttons.
        /// </summary>
        protected void UpdateActionButtons()
        {
            DefaultButtonWidget instantButton = InstantAction.As<DefaultButtonWidget>();
            DefaultButtonWidget timedButton = TimedAction.As<DefaultButtonWidget>();
            
            if (instantButton)
            {
                // BuildingId 0 or -1, a missing requirement widget, unmet requirements or an unmet
                // millennium cost each disable the button. Other costs and queue availability are
                // not checked here.
                instantButton.Interactable = BuildingId > 0 && _requirementListWidget && _requirementListWidget.AreRequirementsMet && _isMillenniumCostFullfilled;
                instantButton.SetInlineText(GetInstantActionButtonInlineText());
            }
            
            if (timedButton)
            {
                // The timed button also needs every cost met and at least one free "BUILDING"
                // queue; with zero free queues it stays disabled even when everything else is met.
                timedButton.Interactable = BuildingId > 0 && _requirementListWidget &&
                                           _requirementListWidget.AreCostsMet &&
                                           _requirementListWidget.AreRequirementsMet &&
                                           TaskSystem.CountAvailableQueuesForType("BUILDING") > 0;
                timedButton.SetInlineText(GetTimedActionButtonInlineText());
            }
        }
        #endregion

        protected string GetInstantActionButtonInlineText()
        {
            double instantPrice = GetInstantPrice();
            // A price of zero or less gives empty text, so no price is shown.
            return instantPrice > 0 ? instantPrice.ToQuantityString() : string.Empty;
        }

        protected string GetTimedActionButtonInlineText()
        {
            return BuildingSystem.GetConstructionTimeSeconds(BuildingId).ToTimeString();
        }

        #region HardCurrencyCostCoroutine

        private void RefreshHardCurrencyCostCoroutine()
        {
            RefreshHardCurrency();
        }

        private void RefreshHardCurrency()
        {
            // Only the text is refreshed here; the interactable state changes only through
            // UpdateActionButtons.
            InstantAction.As<DefaultButtonWidget>().SetInlineText(GetInstantActionButtonInlineText());
        }

        #endregion
        protected double GetInstantPrice()
        {
            // Uses the virtual BuildingId, so each subclass prices its own target building.
            return BuildingSystem.GetInstantPrice(BuildingId);
        }
    }
}
