/*
 * Fills a building screen's header with the building's icon, level text, level progress bar,
 * optional description, task list and information button. InitializeData works out which building
 * id to show, writes it into each slot's Parameters, spawns the slots and returns one promise for
 * all of them. Afterwards, the task-update, building-update and construction-cancel events rebuild
 * the task list and push fresh level values into the widgets that were already spawned. The
 * description and information button are shown only while the task count stays within a threshold.
 * That check runs after initialization and after every task-list refresh.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Millenium.Tasks.Widgets;
using ElroRia.Millenium.UI.Widgets.ProgressBars;
using ElroRia.Millenium.UI.Widgets.Screens.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Buildings.Widgets
{
    public class BuildingHeader : Widget<BuildingScreenHeaderParameters>
    {
        /// <summary>
        /// Each slot is limited to the named widget type, and its Parameters are filled in
        /// InitializeData before the slot is spawned.
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Icon;

        [SerializeField]
        [SlotConstrain(typeof(InformationButton))]
        protected InformationButtonSlotContent InformationButton;
        
        [SerializeField]
        [SlotConstrain(typeof(ProgressBar_OLD))]
        protected SlotContent LevelProgressBar;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent LevelText;

        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent Tasks;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;

        /// <summary>
        /// Localization key that is formatted with two arguments: the current level and the maximum
        /// level.
        /// </summary>
        [SerializeField] private LocalizationKey _levelFormat;
        /// <summary>
        /// Dialog size used when the model gives none; Dispose also puts it back into the
        /// information button parameters.
        /// </summary>
        [SerializeField] private DialogSizeConfig _defaultInfoDialogSize;

        private BuildingSystem _buildingSystem;
        
        /// <summary>
        /// Looked up from Systems on first use and cached; the lookup repeats only while the cached
        /// value is null.
        /// </summary>
        private BuildingSystem BuildingSystem
        {
            get
            {
                _buildingSystem = _buildingSystem ?? Systems.Get<BuildingSystem>();
                return _buildingSystem;
            }
        }

        private int GetCurrentBuildingId()
        {
            // A model BuildingId of -1 means the id is taken from whatever building occupies the
            // model's slot.
            int buildingId = Model.BuildingId == -1 ? BuildingSystem.GetBuildingId(Model.BuildingSlotId) : Model.BuildingId;
            

            // While the slot is under construction, the previous level's id is shown, so the
            // header describes the finished level and not the one being built.
            if (BuildingSystem.IsBuildingUnderConstruction(Model.BuildingSlotId))
            {
                buildingId = BuildingSystem.GetPreviousLevelBuildingId(Model.BuildingSlotId);
            }

            return buildingId;
        }

        /// <summary>
        /// Subclasses can return a further task type; every task of that type is added without a
        /// slot filter, and an empty string skips this step.
        /// </summary>
        protected virtual string SecondaryTask => string.Empty;
        /// <summary>
        /// With the default of 2, two tasks keep the description and information button visible,
        /// while three hide them.
        /// </summary>
        protected virtual int MaxVisibleTasksBeforeHidingDescription => 2;

        private void SetTaskListData()
        {
            // Cleared first so that each refresh rebuilds the list instead of appending
            // duplicates.
            Tasks.Parameters.EntriesParameters.Clear();
            
            var taskSystem = Systems.Get<ITaskSystem>();
            var buildingTasks = taskSystem.GetTasksForType("BUILDING");
            for (var i = 0; i < buildingTasks.Count; i++)
            {
                var task = buildingTasks[i] as IBuildingTask;
                // Tasks that are not IBuildingTask, or that belong to another slot, become null
                // and are skipped below.
                task = task != null && task.WodSlotId == Model.BuildingSlotId ? task : null;
                
                if (task != null)
                {
                    Tasks.Parameters.EntriesParameters.Add(new TaskWidgetModel(task));
                }
            }

            if (!string.IsNullOrEmpty(SecondaryTask))
            {
                var secondaryTasks = taskSystem.GetTasksForType(SecondaryTask);
                for (var i = 0; i < secondaryTasks.Count; i++)
                {
                    var task = secondaryTasks[i];
                    Tasks.Parameters.EntriesParameters.Add(new TaskWidgetModel(task));
                }
            }
        }

        /// <summary>
        /// Refreshes the EntryList already spawned in the Tasks slot, so it is only usable after
        /// InitializeData has spawned that slot.
        /// </summary>
        protected void RefreshTaskList()
        {
            SetTaskListData();
            Tasks.As<EntryList>().UpdateData(Tasks.Parameters);
            ManageDescriptionVisibility();
        }

        private void ManageDescriptionVisibility()
        {
            var description = Description.As<Widget>();
            if (description != null)
            {
                // The description slot is spawned only when the model asks for it, which is why
                // the widget may be null here.
                description.Visible = Tasks.Parameters.EntriesParameters.Count <= MaxVisibleTasksBeforeHidingDescription;
            }
            InformationButton.As<InformationButton>().Visible = Tasks.Parameters.EntriesParameters.Count <= MaxVisibleTasksBeforeHidingDescription;
        }

        protected override IPromise InitializeData()
        {
            var localizationSystem = Systems.Get<LocalizationSystem>();

            // The same resolved id drives the icon, description, level values and information
            // dialog texts.
            int buildingId = GetCurrentBuildingId();

            Icon.Parameters.SpriteId = BuildingSystem.GetIcon(buildingId);

            Description.Parameters.Text = BuildingSystem.GetDescription(buildingId);

            // The float cast avoids integer division: level 3 of 10 gives 0.3 instead of 0.
            float value = (BuildingSystem.GetLevel(buildingId) / (float) BuildingSystem.GetMaximumLevel(buildingId));

            LevelText.Parameters.Text = localizationSystem.Text(_levelFormat, BuildingSystem.GetLevel(buildingId), BuildingSystem.GetMaximumLevel(buildingId));

            var promiseList = new List<IPromise>
            {
                SpawnContentInLayout(Icon, Icon.Parameters)
            };

            // The level text and bar are spawned only when the slot holds a building, so
            // UpdateLevel checks that they exist.
            if (BuildingSystem.SlotHasBuilding(Model.BuildingSlotId))
            {
                promiseList.Add(SpawnContentInLayout(LevelText, LevelText.Parameters));
                promiseList.Add(SpawnContentInLayout(LevelProgressBar, new ProgressBarParameters(value)));
            }

            if (Model.DisplayDescription)
            {
                promiseList.Add(SpawnContentInLayout(Description, Description.Parameters));
            }

            // The entries must be filled before the Tasks slot is spawned so that the list appears
            // with its content.
            SetTaskListData();
            
            promiseList.Add(SpawnContentInLayout(Tasks, Tasks.Parameters));

            // Must run before the information button is spawned, because it fills that button's
            // parameters.
            SetInformationParameters(buildingId);

            promiseList.Add(SpawnContentInLayout(InformationButton, InformationButton.Parameters));
            
            return Promise.All(promiseList);
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            
            // These subscriptions are dropped in RemoveListeners through RemoveAll.
            this.Listeners()
                .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent)
                .Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent)
                .Add<ConstructionCancelSuccessEvent>(OnConstructionCancelEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            // Task updates of any type other than BUILDING are ignored.
            if ("BUILDING".Equals(eventData.TaskType))
            {
                RefreshTaskList();
                UpdateLevel();
            }
        }

        private void OnConstructionCancelEvent(ConstructionCancelSuccessEvent eventData)
        {
            RefreshTaskList();
            UpdateLevel();
        }

        private void UpdateLevel()
        {
            // Recomputes the same values as InitializeData but writes them straight into the
            // spawned widgets rather than into slot parameters.
            var buildingId = GetCurrentBuildingId();
            
            var levelValue = (BuildingSystem.GetLevel(buildingId) / (float) BuildingSystem.GetMaximumLevel(buildingId));
            
            var levelText = Systems.Get<LocalizationSystem>().Text(_levelFormat, BuildingSystem.GetLevel(buildingId), BuildingSystem.GetMaximumLevel(buildingId));
                    
            if (LevelText != null && LevelText.As<LabelWidget>() != null)
            {
                LevelText.As<LabelWidget>().SetText(levelText);
            }
            
            if (LevelProgressBar != null && LevelProgressBar.As<ProgressBar_OLD>() != null)
            {
                LevelProgressBar.As<ProgressBar_OLD>().SetValue(levelValue);
            }
        }

        private void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData)
        {
            RefreshTaskList();
            UpdateLevel();
        }

        private void SetInformationParameters(int buildingId)
        {
            // A dialog size supplied by the model takes precedence over the serialized default.
            InformationButton.Parameters.DialogSize = Model.InfoDialogSize != null ? Model.InfoDialogSize : _defaultInfoDialogSize;
            
            // Localized texts are generated only when no explicit description or title is set;
            // they come from the building's base name id inserted into an affix pattern.
            if (InformationButton.Parameters.DialogDescription == null)
            {
                InformationButton.Parameters.DialogDescriptionLocalized = Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.InformationDialogDesc.Format(BuildingSystem.GetBaseNameId(buildingId)));
            }
            
            if (InformationButton.Parameters.DialogTitle == null)
            {
                InformationButton.Parameters.DialogTitleLocalized = Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.InformationDialogTitle.Format(BuildingSystem.GetBaseNameId(buildingId)));
            }
        }

        public override void Dispose()
        {
            // Restores the default size so that a size taken from one model does not stay in the
            // button parameters after disposal.
            InformationButton.Parameters.DialogSize = _defaultInfoDialogSize;
            base.Dispose();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Runs after base initialization, when the spawned task list, description and
            // information button are available.
            ManageDescriptionVisibility();
        }
    }
}
