/*
 * Shows one research characteristic's next level: its header, requirements and costs, rewards,
 * mastery state and the instant and timed start buttons. InitializeData fetches the systems and
 * resolves the next level before any widget is spawned, because every parameter builder reads
 * _isMastered and _nextResearchLevel. OnInitialized then sets the title and visibility on the
 * spawned widgets. Research and task events, and the requirement list's status callback, recompute
 * the cache and push fresh parameters into the live widgets. While the characteristic is not
 * mastered, an update handler refreshes the instant-price label.
 */
using System;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.Research.UI.Widgets;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Research.UI.Screens
{
    public class ResearchDetailsScreen : ScreenWidget<ResearchDetailsScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected SlotContent TitleBar;

        [SerializeField]
        [SlotConstrain(typeof(ResearchDetailsHeader))]
        protected SlotContent Header;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent InstantAction;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent TimedAction;

        [SerializeField]
        [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent MasteryDisplay;

        [SerializeField]
        [SlotConstrain(typeof(ResearchInProgressWidget))]
        protected SlotContent ResearchInProgress;

        [SerializeField]
        [SlotConstrain(typeof(RewardListWidget))]
        protected RewardListSlotContent RewardList;

        [SerializeField]
        [SlotConstrain(typeof(RequirementListWidget))]
        protected RequirementListSlotContent RequirementList;

        /// <summary>
        /// Names the layout slot that holds the ScrollRect, which UpdateScroll resets to the top.
        /// </summary>
        [SerializeField]
        private SlotContent _scrollRectSlot;

        /// <summary>
        /// Cached values, rebuilt by UpdateCache; _nextResearchLevel is null exactly when
        /// _isMastered is true.
        /// </summary>
        private ResearchCharacteristicWod _researchCharacteristic;
        private ResearchWod _nextResearchLevel;
        private bool _isMastered;

        /// <summary>
        /// Calls RefreshHardCurrencyCostCoroutine at the interval UPDATE_FREQUENCY;
        /// _updateHandlerListening records whether it has been started, so start and stop are not
        /// repeated.
        /// </summary>
        private UpdateHandler _updateHandler;
        private const float UPDATE_FREQUENCY = 1;
        private bool _updateHandlerListening;

        private ResearchSystem _researchSystem;
        private ITaskSystem _tasksSystem;
        private CurrencySystem _currencySystem;

        /// <summary>
        /// The systems must be fetched before InitCacheData, and the cache must be built before
        /// SpawnNextLevelDetails, since the parameter builders read _nextResearchLevel.
        /// </summary>
        protected override IPromise InitializeData()
        {
            _researchSystem = Systems.Get<ResearchSystem>();
            _tasksSystem = Systems.Get<ITaskSystem>();
            _currencySystem = Systems.Get<CurrencySystem>();
            _updateHandlerListening = false;

            InitCacheData();

            return SpawnNextLevelDetails();
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<ResearchUpdatedEvent>(OnResearchUpdatedEvent)
                .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);

            base.AddListeners();
        }

        /// <summary>
        /// For a mastered characteristic both lists are null, because there is no next level to
        /// reward.
        /// </summary>
        private RewardListParameters CreateRewardListParams()
        {
            return new RewardListParameters()
            {
                Rewards = _isMastered ? null : _nextResearchLevel.Rewards,
                Abilities = _isMastered ? null : _researchSystem.GetIncrementalAbilities(OwnedResearch, _nextResearchLevel),
                QueueTaskType = "RESEARCH",
            };
        }

        /// <summary>
        /// Requirements and costs are hidden once the level is mastered or already being
        /// researched. StatusUpdatedCallback lets the list call back into this screen when its
        /// state changes.
        /// </summary>
        private ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters.RequirementListParameters CreateRequirementListParams()
        {
            return new ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters.RequirementListParameters()
            {
                Requirements = (_isMastered || ActiveShownTask != null) ? null : _nextResearchLevel.Requirements,
                Costs = (_isMastered || ActiveShownTask != null) ? null : Systems.Get<ResearchSystem>().GetResearchCosts(_nextResearchLevel.Id),
                StatusUpdatedCallback = OnCostsAndBenefitsUpdatedEvent,
                QueueTaskType = "RESEARCH"
            };
        }

        /// <summary>
        /// The parameters are filled before spawning because the sequence passes them by reference
        /// to each slot. Promise.Sequence spawns the slots one after another, starting with the
        /// base initialization, so the slots appear in a fixed order.
        /// </summary>
        private IPromise SpawnNextLevelDetails()
        {
            RewardList.Parameters = CreateRewardListParams();
            RequirementList.Parameters = CreateRequirementListParams();
            InstantAction.Parameters.Action = OnInstantActionClicked;
            InstantAction.Parameters.OptionalInlineText = GetInstantActionButtonInlineText();
            TimedAction.Parameters.Action = OnTimedActionClicked;
            TimedAction.Parameters.OptionalInlineText = GetTimedActionButtonInlineText();

            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(TitleBar),
                () => SpawnContentInLayout(Header, CreateHeaderParameters()),
                () => SpawnContentInLayout(ResearchInProgress, new WidgetParameters()),
                () => SpawnContentInLayout(RequirementList, RequirementList.Parameters),
                () => SpawnContentInLayout(RewardList, RewardList.Parameters),
                () => SpawnContentInLayout(MasteryDisplay, MasteryDisplay.Parameters),
                () => SpawnContentInLayout(InstantAction, InstantAction.Parameters),
                () => SpawnContentInLayout(TimedAction, TimedAction.Parameters)
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // This runs after spawning, so the As<> lookups return live widgets.
            TitleBar.As<ScreenTitleBarBase>().SetTitle(_researchSystem.GetResearchName(_researchCharacteristic.Id));

            UpdateCache();
            UpdateActionButtons();
            UpdateMasteryStatusDisplay();
        }

        private void UpdateMasteryStatusDisplay()
        {
            // Mastered: the actions slot, reward list, requirement list and buttons are hidden,
            // the mastery title is shown, and the price refresh stops. With a task running, the
            // requirement list stays hidden even when the level is not mastered.
            _layoutInstance.GetSlot("Actions").gameObject.SetActive(!_isMastered);
            MasteryDisplay.As<SectionTitle>().Visible = _isMastered;
            ResearchInProgress.As<ResearchInProgressWidget>().Visible = ActiveShownTask != null;
            RewardList.As<RewardListWidget>().Visible = !_isMastered;
            if (ActiveShownTask != null)
            {
                RequirementList.As<RequirementListWidget>().Visible = false;
            }
            else
            {
                RequirementList.As<RequirementListWidget>().Visible = !_isMastered;
            }   
            InstantAction.As<DefaultButtonWidget>().Visible = !_isMastered;
            TimedAction.As<DefaultButtonWidget>().Visible = !_isMastered;
            SetUpdateHandlerActive(!_isMastered);
        }

        private void InitCacheData()
        {
            _researchCharacteristic = _researchSystem.GetResearchCharacteristics(Model.SelectedCharacteristicWodId);

            UpdateCache();
        }

        /// <summary>
        /// The next level is chosen from the current level value. At 0 it is the first level of the
        /// characteristic. At the maximum nextLevelId stays 0, which marks the characteristic as
        /// mastered. Otherwise it is the next level. For example, with current 2 and max 5 the
        /// next-level id is used, and with current 5 and max 5 it is mastered.
        /// </summary>
        private void UpdateCache()
        {
            _nextResearchLevel = null;

            var currentLevel = _researchSystem.GetCurrentResearchLevelValue(Model.SelectedCharacteristicWodId);

            var nextLevelId = 0;

            if (currentLevel == 0)
            {
                nextLevelId = _researchSystem.GetFirstLevelIdFromCharacteristicId(Model.SelectedCharacteristicWodId);
            }
            else if (currentLevel != _researchSystem.GetMaxLevelValue(Model.SelectedCharacteristicWodId))
            {
                nextLevelId = _researchSystem.GetNextLevelIdFromCharacteristicId(Model.SelectedCharacteristicWodId);
            }

            _isMastered = nextLevelId == 0;

            if (_isMastered)
                return;

            _nextResearchLevel = _researchSystem.GetResearchLevelsWod(nextLevelId);
            // Replaces the model's characteristic id with the resolved level's target, so
            // OwnedResearch and later UpdateCache calls query that id.
            Model.SelectedCharacteristicWodId = _nextResearchLevel.TargetCharacteristicWodId;
        }

        protected override void Awake()
        {
            base.Awake();

            // The handler is created once, in Awake, so SetUpdateHandlerActive and RemoveListeners
            // can always call it.
            _updateHandler = this.CreateUpdateHandler(RefreshHardCurrencyCostCoroutine, UPDATE_FREQUENCY);
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();

            base.RemoveListeners();

            // Stops the price refresh when listeners are removed, whatever _updateHandlerListening
            // says.
            _updateHandler.StopUpdate();
        }

        /// <summary>
        /// The first running "RESEARCH" task whose WodItemId matches the next level's id. It is
        /// null when nothing matches or when there is no next level.
        /// </summary>
        private ITask ActiveShownTask
        {
            get
            {
                var activeTasks = _tasksSystem.GetTasksForType("RESEARCH");
                for (var i = 0; i < activeTasks.Count; i++)
                {
                    var task = activeTasks[i];

                    if (_nextResearchLevel != null && task.WodItemId == _nextResearchLevel.Id)
                        return task;
                }

                return null;
            }
        }

        private ResearchWod OwnedResearch
        {
            get
            {
                return _researchSystem.GetPlayerOwnedResearchLevelWod(Model.SelectedCharacteristicWodId);
            }
        }

        private ResearchDetailsHeaderParameters CreateHeaderParameters()
        {
            var parameters = new ResearchDetailsHeaderParameters()
                .Set(ActiveShownTask, OwnedResearch, _nextResearchLevel, _researchCharacteristic);

            return parameters;
        }

        /// <summary>
        /// Called by the requirement list when its status changes. It refreshes the cache, header,
        /// requirements, buttons and visibility. The header check logs an error instead of throwing
        /// when the widget is already gone.
        /// </summary>
        private void OnCostsAndBenefitsUpdatedEvent()
        {
            UpdateCache();

            var headerWidget = Header.As<ResearchDetailsHeader>();
            if (headerWidget)
            {
                headerWidget.ApplyParameters(CreateHeaderParameters());
            }
            else
            {
                Debug.LogError("No Header to update, make sure this call back is not called on a disposed object", this);
            }
            
            if (!_isMastered)
            {
                RequirementList.As<RequirementListWidget>().ApplyParameters(CreateRequirementListParams());
                UpdateActionButtons();
            } 

            UpdateMasteryStatusDisplay();
        }

        /// <summary>
        /// Both buttons need a positive characteristic id and no running task for this level. The
        /// instant button also needs AreRequirementsMet, while the timed button needs
        /// AllConditionsMet.
        /// </summary>
        private void UpdateActionButtons()
        {
            var activeTasks = _tasksSystem.GetTasksForType("RESEARCH");
            var hasActiveTaskForThisLevel = false;

            for (var i = 0; i < activeTasks.Count; i++)
            {
                var task = activeTasks[i];

                if (_nextResearchLevel != null && task.WodItemId == _nextResearchLevel.Id)
                {
                    hasActiveTaskForThisLevel = true;
                    break;
                }
            }

            // The labels are recomputed before UpdateData so the buttons show the current time and
            // price.
            InstantAction.Parameters.OptionalInlineText = GetInstantActionButtonInlineText();
            InstantAction.As<DefaultButtonWidget>().UpdateData(InstantAction.Parameters);
            TimedAction.Parameters.OptionalInlineText = GetTimedActionButtonInlineText();
            TimedAction.As<DefaultButtonWidget>().UpdateData(TimedAction.Parameters);
            InstantAction.As<DefaultButtonWidget>().Interactable = Model.SelectedCharacteristicWodId > 0 && RequirementList.As<RequirementListWidget>().AreRequirementsMet && !hasActiveTaskForThisLevel;
            TimedAction.As<DefaultButtonWidget>().Interactable = Model.SelectedCharacteristicWodId > 0 && RequirementList.As<RequirementListWidget>().AllConditionsMet && !hasActiveTaskForThisLevel;
        }

        private void RefreshHardCurrencyCostCoroutine()
        {
            RefreshHardCurrency();
        }

        /// <summary>
        /// Only the instant button's label is refreshed, since its price is the value this handler
        /// tracks over time.
        /// </summary>
        private void RefreshHardCurrency()
        {
            InstantAction.As<DefaultButtonWidget>().SetInlineText(GetInstantActionButtonInlineText());
        }

        /// <summary>
        /// Both buttons are disabled first, which blocks double-clicks while the queue action runs.
        /// The confirm and cancel callbacks re-enable them through UpdateActionButtons.
        /// </summary>
        private void OnTimedActionClicked()
        {
            TimedAction.As<DefaultButtonWidget>().Interactable = false;
            InstantAction.As<DefaultButtonWidget>().Interactable = false;

            RequirementList.As<RequirementListWidget>()
                .PerformTaskQueueAction(ExecuteTimedAction, OnTaskQueueConfirm, OnTaskQueueCancel);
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
            // The price is read at click time. ExecuteInstantAction is passed as the callback for
            // TryHardCurrencyActionWithCost.
            _currencySystem.TryHardCurrencyActionWithCost(GetInstantPrice(), ExecuteInstantAction, HardCurrencyActionType.ResearchNow);
        }

        /// <summary>
        /// Events for other task types are ignored.
        /// </summary>
        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            if ("RESEARCH".Equals(eventData.TaskType))
            {
                UpdateScreenDetails();
            }
        }

        private void OnResearchUpdatedEvent(ResearchUpdatedEvent eventData)
        {
            UpdateScreenDetails();
        }

        /// <summary>
        /// Scrolls to the top and rebuilds the cache, both lists and the buttons. Mastery
        /// visibility is not changed here.
        /// </summary>
        private void UpdateScreenDetails()
        {
            UpdateScroll();
            UpdateCache();
            RequirementList.As<RequirementListWidget>().ApplyParameters(CreateRequirementListParams());
            RewardList.As<RewardListWidget>().ApplyParameters(CreateRewardListParams());
            UpdateActionButtons();
        } 

        private void UpdateScroll()
        {
            var slot = _layoutInstance.GetSlot(_scrollRectSlot);
            var scrollRect = slot != null ? slot.GetComponent<ScrollRect>() : null;
            if (scrollRect != null)
            {
                // In a ScrollRect, 1 is the top. StopMovement cancels any remaining inertia so the
                // view stays there.
                scrollRect.verticalNormalizedPosition = 1f;
                scrollRect.StopMovement();
            }
        }

        protected virtual void ExecuteTimedAction()
        {
            // The second argument selects timed (false) or instant (true) research.
            _researchSystem.StartResearch(_researchCharacteristic.Id, false);
        }

        protected virtual void ExecuteInstantAction()
        {
            InstantAction.As<DefaultButtonWidget>().Interactable = false;
            TimedAction.As<DefaultButtonWidget>().Interactable = false;
            _researchSystem.StartResearch(_researchCharacteristic.Id, true);
        }

        protected string GetTimedActionButtonInlineText()
        {
            // Mastered gives an empty label, so _nextResearchLevel is never read while it is null.
            return _isMastered ? string.Empty : _researchSystem.GetResearchTime(_nextResearchLevel).ToTimeString();
        }

        protected string GetInstantActionButtonInlineText()
        {
            var instantPrice = GetInstantPrice();
            // A price of 0, which includes the mastered case, gives an empty label instead of "0".
            return instantPrice > 0 ? instantPrice.ToQuantityString() : string.Empty;
        }

        protected virtual double GetInstantPrice()
        {
            return _isMastered ? 0 : _researchSystem.GetInstantPrice(_nextResearchLevel.Id);
        }
	
        /// <summary>
        /// Returns early when the requested state is already set, so StartUpdate and StopUpdate are
        /// not called twice in a row.
        /// </summary>
        protected void SetUpdateHandlerActive(bool value)
        {
            if (value == _updateHandlerListening)
                return;

            _updateHandlerListening = value;

            if (_updateHandlerListening)
                _updateHandler.StartUpdate();
            else
                _updateHandler.StopUpdate();
        }
    }

    public class ResearchDetailsScreenParameters : ScreenParameters
    {
        public int SelectedCharacteristicWodId;
    }
}
