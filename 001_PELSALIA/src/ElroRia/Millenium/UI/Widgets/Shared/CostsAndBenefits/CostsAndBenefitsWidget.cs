/*
 * Builds and refreshes a panel that lists what an action needs (requirements and costs), what it
 * grants (rewards and abilities), and whether the task queue for the model's QueueTaskType is
 * occupied. InitializeData caches the game systems, fills both entry lists from the model, spawns
 * five slots in a fixed order, and then runs PostInit to set up the task entry. Converting
 * requirements and costs also counts unfulfilled entries into two counters, which back CostsMet,
 * RequirementsMet and AllConditionsMet. Task, research or building events rebuild the requirement
 * list and task entry and then call the model's StatusUpdatedCallback; stats events only make that
 * call.
 */
using System.Collections.Generic;
using System;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using UnityEngine;
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.RequirementSystem;
using ElroRia.Millennium.Stats;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
    public partial class CostsAndBenefitsWidget : Widget<CostsAndBenefitsParameters>
    {
        /// <summary>
        /// The section headers are spawned with their serialized Parameters unchanged. The two list
        /// slots have their EntriesParameters replaced on every requirement or reward rebuild.
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent RequirementSectionHeader;
        [SlotConstrain(typeof(SectionTitle))]
        [SerializeField]
        protected SectionTitleSlotContent RewardsSectionHeader;
        [SlotConstrain(typeof(EntryList))]
        [SerializeField]
        protected EntryListSlotContent RequirementList;
        [SlotConstrain(typeof(EntryList))]
        [SerializeField]
        protected EntryListSlotContent RewardList;
        [SerializeField]
        [SlotConstrain(typeof(CostsAndBenefitsTaskEntry))]
        protected SlotContent TaskEntry;

        /// <summary>
        /// OpenScreen uses the AssetName of this asset in ExecuteTaskQueueFullEvent when the active
        /// task is not free to skip.
        /// </summary>
        [SerializeField]
        protected AssetReference _timeSkipScreen;

        /// <summary>
        /// The ToString() of this asset is passed to OpenDialog as the dialog to open when
        /// PerformTaskQueueAction finds the task slot occupied.
        /// </summary>
        [SerializeField]
        protected AssetReference _insufficientActionSlotsDialog;

        /// <summary>
        /// CreateButtonParams picks one of these styles per RequirementButtonType; the Build type
        /// reuses _gotoButtonStyle.
        /// </summary>
        [SerializeField]
        private DefaultButtonStyleConfig _freeButtonStyle;

        [SerializeField]
        private DefaultButtonStyleConfig _getMoreButtonStyle;

        [SerializeField]
        private DefaultButtonStyleConfig _gotoButtonStyle;

        [SerializeField]
        private DefaultButtonStyleConfig _speedupButtonStyle;

        [SerializeField]
        private DefaultButtonStyleConfig _helpButtonStyle;

        /// <summary>
        /// Every entry button gets this one size, whatever its type.
        /// </summary>
        [SerializeField]
        private DefaultButtonSizeConfig _buttonSize;

        /// <summary>
        /// Both colours are passed to GetColorizedDescription for every requirement and cost
        /// description.
        /// </summary>
        [SerializeField]
        private ColorReference _requirementMetColor;

        [SerializeField]
        private ColorReference _requirementUnmetColor;

        /// <summary>
        /// CreateButtonParams pairs each of these keys with a button type; _speedUpKey is the
        /// default branch.
        /// </summary>
        [SerializeField]
        private LocalizationKey _buildKey;

        [SerializeField]
        private LocalizationKey _freeKey;

        [SerializeField]
        private LocalizationKey _getMoreKey;

        [SerializeField]
        private LocalizationKey _goToKey;

        [SerializeField]
        private LocalizationKey _helpKey;

        [SerializeField]
        private LocalizationKey _speedUpKey;

        /// <summary>
        /// Format for reward amounts of stats that have no StatFormatter, and for the plain
        /// quantity fallback.
        /// </summary>
        [SerializeField]
        private LocalizationKey _bonusFormatLocKey;

        /// <summary>
        /// UpdateRequirementParameters resets both counters to zero. Each unfulfilled entry then
        /// adds one, so a value of zero means everything is met.
        /// </summary>
        private int _requirementUnmetCount;

        private int _costUnmetCount;

        /// <summary>
        /// These fields are filled only in InitializeData. Every Update, Create and Get method here
        /// reads them, so those methods depend on InitializeData having run first.
        /// </summary>
        private MillenniumRequirementsSystem _requirementSystem;

        private MillenniumLocalizationSystem _locaSystem;

        private Affixes _affixes;

        private MillenniumBuildingSystem _buildingSystem;

        private MillenniumTaskSystem _taskSystem;

        private MillenniumStatsSystem _statsSystem;

        public CostsAndBenefitsWidget()
        {
        }

        /// <summary>
        /// The systems must be cached before the two Update calls, because those calls build the
        /// entry parameters through them. The list Parameters are filled before spawning so that
        /// the spawned lists start with real entries.
        /// </summary>
        protected override IPromise InitializeData()
        {
            this._locaSystem = Systems.Get<MillenniumLocalizationSystem>();
            this._requirementSystem = Systems.Get<MillenniumRequirementsSystem>();
            this._affixes = Systems.Get<IAffixesHolder>().Affixes;
            this._buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            this._taskSystem = Systems.Get<MillenniumTaskSystem>();
            this._statsSystem = Systems.Get<MillenniumStatsSystem>();
            this.UpdateRequirementParameters();
            this.UpdateRewardParameters();
            // Promise.Sequence runs the factories one after another, so the layout order is
            // requirements header, task entry, requirement list, rewards header, reward list.
            // PostInit runs only after all five have resolved.
            return Promise.Sequence(
                new Func<IPromise>(() => base.SpawnContentInLayout(this.RequirementSectionHeader, this.RequirementSectionHeader.Parameters)),
                new Func<IPromise>(() => base.SpawnContentInLayout(this.TaskEntry, this.GetTaskParameters())),
                new Func<IPromise>(() => base.SpawnContentInLayout(this.RequirementList, this.RequirementList.Parameters)),
                new Func<IPromise>(() => base.SpawnContentInLayout(this.RewardsSectionHeader, this.RewardsSectionHeader.Parameters)),
                new Func<IPromise>(() => base.SpawnContentInLayout(this.RewardList, this.RewardList.Parameters))).Then(new Action(this.PostInit), null);
        }

        /// <summary>
        /// The task entry instance exists only once its slot has been spawned, so its visibility
        /// and parameters are applied here rather than in InitializeData.
        /// </summary>
        private void PostInit()
        {
            this.ApplyTaskParameters();
        }

        public override void Dispose()
        {
            // ApplyTaskParameters may have hidden the task entry. It is set back to visible before
            // base disposal.
            this.TaskEntry.As<CostsAndBenefitsTaskEntry>().Visible = true;
            base.Dispose();
        }

        protected override void AddListeners()
        {
            this.SetFulfilmentMonitorStatus(true);
            this.AddDefaultListeners();
            base.AddListeners();
        }

        protected void AddDefaultListeners()
        {
            // Active-task and stats events are always subscribed. At most one system event is
            // added, chosen by QueueTaskType; any other queue type gets none.
            this.Listeners().Add<ActiveTaskUpdatedEvent>(this.OnActiveTaskUpdated).Add<StatsUpdatedEvent>(this.OnStatsUpdated);
            switch (base.Model.QueueTaskType)
            {
                case "RESEARCH":
                    this.Listeners().Add<ElroRia.Millenium.Research.Events.ResearchUpdatedEvent>(this.OnSystemUpdated);
                    break;
                case "BUILDING":
                    this.Listeners().Add<BuildingsUpdatedEvent>(this.OnSystemUpdated);
                    break;
            }
        }

        protected override void RemoveListeners()
        {
            this.SetFulfilmentMonitorStatus(false);
            // RemoveAll drops every listener added in AddDefaultListeners.
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        /// <summary>
        /// SetFulfilmentMonitorStatus(false) is called before the model is replaced. Both lists are
        /// then rebuilt from the new model and pushed into their existing instances, and the task
        /// entry is reapplied.
        /// </summary>
        public override void ApplyParameters(CostsAndBenefitsParameters parameters)
        {
            this.SetFulfilmentMonitorStatus(false);
            base.Model = parameters;
            this.UpdateRequirementParameters();
            this.UpdateRewardParameters();
            this.ApplyRequirementParameters();
            this.ApplyRewardParameters();
            this.ApplyTaskParameters();
            base.ApplyParameters(parameters);
        }

        /// <summary>
        /// The bool argument is ignored, because UpdateWidgetDisplay recounts every entry from
        /// scratch.
        /// </summary>
        private void OnRequirementMetChange(bool fulfill)
        {
            this.UpdateWidgetDisplay();
            this.DispatchStatusUpdate();
        }

        private void OnCostMetChange(bool fulfill)
        {
            this.UpdateWidgetDisplay();
            this.DispatchStatusUpdate();
        }

        private void OnActiveTaskUpdated(ActiveTaskUpdatedEvent eventData)
        {
            // Task updates for other queue types are ignored. For example, a RESEARCH widget skips
            // a BUILDING task event.
            if (eventData.TaskType != base.Model.QueueTaskType)
            {
                return;
            }
            this.OnSystemUpdated(eventData);
        }

        private void OnSystemUpdated(GameEvent eventData)
        {
            this.UpdateWidgetDisplay();
            this.DispatchStatusUpdate();
        }

        private void OnStatsUpdated(GameEvent eventData)
        {
            // Stats changes only notify the owner; neither entry list is rebuilt.
            this.DispatchStatusUpdate();
        }

        private void DispatchStatusUpdate()
        {
            // This dereferences StatusUpdatedCallback directly, so the model must supply a
            // non-null callback.
            base.Model.StatusUpdatedCallback();
        }

        /// <summary>
        /// Only requirements, costs and the task entry are refreshed here; reward entries keep
        /// their earlier values.
        /// </summary>
        private void UpdateWidgetDisplay()
        {
            this.UpdateRequirementParameters();
            this.ApplyRequirementParameters();
            this.ApplyTaskParameters();
        }

        /// <summary>
        /// Each field is queried from the requirements system for this one requirement. The unmet
        /// counter is a side effect: with three requirements of which one is unfulfilled,
        /// _requirementUnmetCount ends at 1 and RequirementsMet is false.
        /// </summary>
        private CostsAndBenefitsRequirementEntryParameters CreateRequirementParam(IActualRequirementWod requirementWod)
        {
            CostsAndBenefitsRequirementEntryParameters requirementEntryParameters = new CostsAndBenefitsRequirementEntryParameters()
            {
                IconId = this._requirementSystem.GetIcon(requirementWod),
                Description = this._requirementSystem.GetColorizedDescription(requirementWod, this._requirementMetColor, this._requirementUnmetColor),
                IsFulfilled = this._requirementSystem.GetFulfilled(requirementWod),
                ShowButton = this._requirementSystem.GetButtonVisible(requirementWod),
                ButtonParameters = this.CreateButtonParams(this.GetRequirementButtonType(requirementWod), this._requirementSystem.GetButtonAction(requirementWod))
            };
            this._requirementUnmetCount = this._requirementUnmetCount + (!requirementEntryParameters.IsFulfilled ? 1 : 0);
            return requirementEntryParameters;
        }

        private CostsAndBenefitsRequirementEntryParameters CreateCostParam(IQuantityItemWod costWod)
        {
            // OnCostMetChange is registered with MonitorRequirement for this cost each time this
            // method runs, which happens on every requirement rebuild.
            this._requirementSystem.MonitorRequirement(costWod, new System.Action<bool>(this.OnCostMetChange));
            CostsAndBenefitsRequirementEntryParameters requirementEntryParameters = new CostsAndBenefitsRequirementEntryParameters()
            {
                IconId = this._requirementSystem.GetIcon(costWod),
                Description = this._requirementSystem.GetColorizedDescription(costWod, this._requirementMetColor, this._requirementUnmetColor),
                IsFulfilled = this._requirementSystem.GetFulfilled(costWod),
                ShowButton = this._requirementSystem.GetButtonVisible(costWod),
                ButtonParameters = this.CreateButtonParams(RequirementButtonType.GetMore, this._requirementSystem.GetButtonAction(costWod))
            };
            this._costUnmetCount = this._costUnmetCount + (!requirementEntryParameters.IsFulfilled ? 1 : 0);
            return requirementEntryParameters;
        }

        /// <summary>
        /// Null results from CreateRewardParam are skipped, so the output can be shorter than
        /// rewards; an empty input gives an empty list.
        /// </summary>
        private List<CostsAndBenefitsRewardEntryParameters> CreateRewardParamList(List<IQuantityItemWod> rewards)
        {
            List<CostsAndBenefitsRewardEntryParameters> rewardEntryParameterss = new List<CostsAndBenefitsRewardEntryParameters>();
            for (int i = 0; i < rewards.Count; i++)
            {
                CostsAndBenefitsRewardEntryParameters rewardEntryParameter = this.CreateRewardParam(rewards[i]);
                if (rewardEntryParameter == null)
                {
                    continue;
                }
                rewardEntryParameterss.Add(rewardEntryParameter);
            }
            return rewardEntryParameterss;
        }

        /// <summary>
        /// The amount text comes from the first source that exists: the stat formatter, then the
        /// stat item, then the raw quantity. Only the formatter branch sets an icon; otherwise
        /// GetRewardIcon supplies one. The method returns null when amountText ends up empty.
        /// </summary>
        private CostsAndBenefitsRewardEntryParameters CreateRewardParam(IQuantityItemWod rewardWod)
        {
            CostsAndBenefitsRewardEntryParameters rewardEntryParameter = null;
            StatFormatter statFormatter = this._statsSystem.GetStatFormatter(rewardWod.Id);
            IItemWod statWodById = this._statsSystem.GetStatWodById(rewardWod.Id);
            string description = string.Empty;
            string amountText;
            string iconId = null;
            double quantity = rewardWod.Quantity;
            if (statFormatter != null)
            {
                // The preprocessed quantity is used only for the displayed text. RewardAmount
                // below still gets the raw rewardWod.Quantity.
                quantity = this._locaSystem.GetPreProcessedNumber(rewardWod.Quantity, statFormatter.Format);
                description = this._locaSystem.Text(this._affixes.Name.Format(statFormatter.DisplayKey));
                iconId = this._affixes.Icon.Format(statFormatter.DisplayKey);
                amountText = this._locaSystem.FormattedNumber(quantity, statFormatter.Format);
            }
            else if (statWodById != null)
            {
                description = this._statsSystem.StatsHelper.GetLocalizedStatDescription(statWodById, quantity);
                amountText = this._bonusFormatLocKey.Text(this._statsSystem.StatsHelper.GetFormattedStatAmount(statWodById, quantity));
            }
            else
            {
                // In this fallback the description stays empty and only the amount is shown.
                amountText = this._bonusFormatLocKey.Text(quantity.ToQuantityString());
            }
            if (!string.IsNullOrEmpty(amountText))
            {
                rewardEntryParameter = new CostsAndBenefitsRewardEntryParameters()
                {
                    IconId = iconId ?? this._buildingSystem.GetRewardIcon(rewardWod.Id),
                    Description = description,
                    RewardAmountLocalizedText = amountText,
                    RewardAmount = (float)rewardWod.Quantity,
                    ChangeTextStyle = false
                };
            }
            return rewardEntryParameter;
        }

        private RequirementButtonType GetRequirementButtonType(IActualRequirementWod requirementWod)
        {
            return this._requirementSystem.GetButtonType(requirementWod);
        }

        /// <summary>
        /// The default branch covers the speed-up case and also any other enum value.
        /// </summary>
        private DefaultButtonParameters CreateButtonParams(RequirementButtonType buttonType, Action buttonAction)
        {
            DefaultButtonStyleConfig defaultButtonStyleConfig;
            LocalizationKey localizationKey;
            switch (buttonType)
            {
                case RequirementButtonType.Free:
                    defaultButtonStyleConfig = this._freeButtonStyle;
                    localizationKey = this._freeKey;
                    break;
                case RequirementButtonType.GetMore:
                    defaultButtonStyleConfig = this._getMoreButtonStyle;
                    localizationKey = this._getMoreKey;
                    break;
                case RequirementButtonType.Goto:
                    defaultButtonStyleConfig = this._gotoButtonStyle;
                    localizationKey = this._goToKey;
                    break;
                case RequirementButtonType.Build:
                    defaultButtonStyleConfig = this._gotoButtonStyle;
                    localizationKey = this._buildKey;
                    break;
                case RequirementButtonType.Help:
                    defaultButtonStyleConfig = this._helpButtonStyle;
                    localizationKey = this._helpKey;
                    break;
                default:
                    defaultButtonStyleConfig = this._speedupButtonStyle;
                    localizationKey = this._speedUpKey;
                    break;
            }
            return new DefaultButtonParameters()
            {
                Action = buttonAction,
                Size = this._buttonSize,
                Style = defaultButtonStyleConfig,
                LocId = localizationKey
            };
        }

        private CostsAndBenefitsTaskEntryParameters GetTaskParameters()
        {
            // When no task of this type exists, the icon falls back to "Unknown" and ActiveTask is
            // null. The description comes from the task system in either case.
            ITask taskByType = this._taskSystem.GetTaskByType(base.Model.QueueTaskType);
            return new CostsAndBenefitsTaskEntryParameters()
            {
                Description = this._taskSystem.GetQueueIsFullForTaskDesc(base.Model.QueueTaskType),
                IconId = (taskByType != null ? taskByType.IconSprite : "Unknown"),
                ActiveTask = taskByType
            };
        }

        /// <summary>
        /// Costs are appended after requirements, so requirement entries appear first in the list.
        /// The counters must be reset before the conversions, because each conversion increments
        /// them.
        /// </summary>
        private void UpdateRequirementParameters()
        {
            List<CostsAndBenefitsRequirementEntryParameters> requirementEntryParameterss = new List<CostsAndBenefitsRequirementEntryParameters>();
            this._requirementUnmetCount = 0;
            this._costUnmetCount = 0;
            requirementEntryParameterss.AddRange(base.Model.Requirements.ConvertAll<CostsAndBenefitsRequirementEntryParameters>(new Converter<IActualRequirementWod, CostsAndBenefitsRequirementEntryParameters>(this.CreateRequirementParam)));
            requirementEntryParameterss.AddRange(base.Model.Costs.ConvertAll<CostsAndBenefitsRequirementEntryParameters>(new Converter<IQuantityItemWod, CostsAndBenefitsRequirementEntryParameters>(this.CreateCostParam)));
            // The typed entries are boxed into an object list, because that is the type
            // EntriesParameters holds.
            this.RequirementList.Parameters.EntriesParameters = requirementEntryParameterss.ConvertAll<object>((CostsAndBenefitsRequirementEntryParameters req) => req);
        }

        private void UpdateRewardParameters()
        {
            List<CostsAndBenefitsRewardEntryParameters> rewardEntryParameterss = new List<CostsAndBenefitsRewardEntryParameters>();
            // Rewards come first, then abilities, in one combined list.
            rewardEntryParameterss.AddRange(this.CreateRewardParamList(base.Model.Rewards));
            rewardEntryParameterss.AddRange(this.CreateRewardParamList(base.Model.Abilities));
            this.RewardList.Parameters.EntriesParameters = rewardEntryParameterss.ConvertAll<object>((CostsAndBenefitsRewardEntryParameters req) => req);
        }

        private void ApplyTaskParameters()
        {
            CostsAndBenefitsTaskEntry costsAndBenefitsTaskEntry = this.TaskEntry.As<CostsAndBenefitsTaskEntry>();
            // This uses Unity's object truth test, which is false when the entry is null or has
            // been destroyed, for example before the slot is spawned.
            if (costsAndBenefitsTaskEntry)
            {
                // The entry is shown only while an active task of this queue type exists. This is
                // the inverse of TaskSlotFree.
                costsAndBenefitsTaskEntry.Visible = !object.Equals(this._taskSystem.GetActiveTaskByType(base.Model.QueueTaskType), null);
                costsAndBenefitsTaskEntry.ApplyParameters(this.GetTaskParameters());
            }
        }

        private void ApplyRequirementParameters()
        {
            // contentInstance is null until the list has been spawned. Before that, the parameters
            // stored above are used by InitializeData's spawn instead.
            Widget widget = this.RequirementList.contentInstance;
            if (widget)
            {
                widget.UpdateData(this.RequirementList.Parameters);
            }
        }

        private void ApplyRewardParameters()
        {
            Widget widget = this.RewardList.contentInstance;
            if (widget)
            {
                widget.UpdateData(this.RewardList.Parameters);
            }
        }

        /// <summary>
        /// Both met flags read counters from the last requirement rebuild, not live values.
        /// </summary>
        public bool CostsMet
        {
            get
            {
                return this._costUnmetCount <= 0;
            }
        }

        public bool RequirementsMet
        {
            get
            {
                return this._requirementUnmetCount <= 0;
            }
        }

        public ITask GetActiveTask()
        {
            return this._taskSystem.GetActiveTaskByType(base.Model.QueueTaskType);
        }

        public bool TaskSlotFree
        {
            get
            {
                // The slot counts as free when there is no active task for the model's queue type.
                return object.Equals(this._taskSystem.GetActiveTaskByType(base.Model.QueueTaskType), null);
            }
        }

        public bool AllConditionsMet
        {
            get
            {
                return this.CostsMet && this.RequirementsMet && this.TaskSlotFree;
            }
        }

        /// <summary>
        /// Instant buying depends only on requirements; unmet costs and an occupied slot do not
        /// block it.
        /// </summary>
        public bool CanInstantBuy
        {
            get
            {
                return this.RequirementsMet;
            }
        }

        /// <summary>
        /// With a free slot, only taskQueueFreeAction runs. Otherwise acceptAction runs at once,
        /// before the user answers the dialog. The dialog's affirmative runs
        /// ExecuteTaskQueueFullEvent and its negative runs rejectAction.
        /// </summary>
        public void PerformTaskQueueAction(Action taskQueueFreeAction, Action acceptAction, Action rejectAction)
        {
            if (this.TaskSlotFree)
            {
                taskQueueFreeAction();
            }
            else
            {
                acceptAction();
                EventsManager.SendEvent(new OpenDialog().Set(this._insufficientActionSlotsDialog.ToString(), this.CreateTaskQueueFullDialogParams(new Action(this.ExecuteTaskQueueFullEvent), rejectAction), false));
            }
        }

        private DialogWithDynamicLabelParameters CreateTaskQueueFullDialogParams(Action affirmative, Action negative)
        {
            LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
            Affixes affixis = Systems.Get<IAffixesHolder>().Affixes;
            // The title and description keys come from the affix formats applied to QueueTaskType.
            // The description receives the task name, or an empty string when there is no task.
            string title = localizationSystem.Text(affixis.TaskQueueIsFullDialogTitle.Format(base.Model.QueueTaskType));
            string descriptionText = string.Empty;
            ITask taskByType = Systems.Get<MillenniumTaskSystem>().GetTaskByType(base.Model.QueueTaskType);
            descriptionText = localizationSystem.Text(affixis.TaskQueueIsFullDialogDescription.Format(base.Model.QueueTaskType), (!object.Equals(taskByType, null) ? taskByType.Name : string.Empty));
            return new DialogWithDynamicLabelParameters(title, descriptionText, affirmative, negative, null);
        }

        /// <summary>
        /// A task that is free to skip is skipped straight away through TimeSkipTaskEvent.
        /// Otherwise the time-skip screen opens with the task as its parameter.
        /// </summary>
        protected void ExecuteTaskQueueFullEvent()
        {
            ITask task = this._taskSystem.GetTaskByType(base.Model.QueueTaskType);
            if (task.IsFreeToSkip)
            {
                EventsManager.SendEvent(new TimeSkipTaskEvent().Set(base.Model.QueueTaskType, null, false, false));
            }
            else
            {
                EventsManager.SendEvent(new OpenScreen().Set(this._timeSkipScreen.AssetName, new ConsumableUseTimeSkipScreenParameters().Set(task), -1));
            }
        }
    }
}
