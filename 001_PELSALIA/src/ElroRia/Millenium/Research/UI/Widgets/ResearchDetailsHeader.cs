/*
 * Shows the top of a research details view: the research icon, the level as text and as a progress
 * bar, an optional task widget, and the description block built by
 * ResearchDetailsDescriptionWidget. RefreshData derives all child parameters from the model.
 * InitializeData spawns the children in order, while ApplyParameters recomputes the values and
 * pushes them into the children already spawned. The task widget is added or removed as the
 * model's task appears or disappears.
 */
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.Tasks.Widgets;
using ElroRia.Millenium.UI.Widgets.ProgressBars;
using ElroRia.Moonshots.Shared;
using UnityEngine;

/// <summary>
/// @ingroup Research
/// @{
/// </summary>

/// <summary>
/// Widget that shows current and next information about a research node.
/// </summary>
namespace ElroRia.Millenium.Research.UI.Widgets
{
    public class ResearchDetailsHeader : Widget<ResearchDetailsHeaderParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Icon;

        [SerializeField]
        [SlotConstrain(typeof(ProgressBar_OLD))]
        protected SlotContent LevelProgressBar;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent LevelLabel;

        [SerializeField]
        [SlotConstrain(typeof(ScreenTaskWidget))]
        protected SlotContent TaskDisplay;

        [SerializeField]
        [SlotConstrain(typeof(ResearchDetailsDescriptionWidget))]
        protected ResearchDetailsSlotContent Description;

        [SerializeField]
        private LocalizationKey _levelFormatLocKey;

        /// <summary>
        /// Kept as a field because RefreshData writes its value both for the first spawn and for
        /// later SetValue calls.
        /// </summary>
        private ProgressBarParameters _progressBarParams = new ProgressBarParameters();

        protected override IPromise InitializeData()
        {
            RefreshData();

            return Promise.Sequence(
                () => SpawnContentInLayout(Icon, Icon.Parameters),
                AddRemoveTaskWidget,
                () => SpawnContentInLayout(LevelProgressBar, _progressBarParams),
                () => SpawnContentInLayout(LevelLabel, LevelLabel.Parameters),
                () => SpawnContentInLayout(Description, Model));
        }

        private void RefreshData()
        {
            // The description child receives the very same parameters object as this header.
            Description.Parameters = Model;
            Icon.Parameters.SpriteId = Systems.Get<ResearchSystem>().GetResearchIcon(Model.Characteristic.Id);
            int maxLevel = Systems.Get<ResearchSystem>().GetMaxLevelValue(Model.Characteristic.Id);
            // No current research counts as level 0. Example: level 3 of 10 gives the label the
            // values 3 and 10, and the bar 3 / 10 = 0.3.
            int currentLevel = Model.CurrentResearch != null ? Model.CurrentResearch.Level : 0;
            LevelLabel.Parameters.Text = Systems.Get<LocalizationSystem>().Text(_levelFormatLocKey, currentLevel, maxLevel);
            _progressBarParams.NormalizedValue = currentLevel / (float) maxLevel;
        }

        public override void ApplyParameters(ResearchDetailsHeaderParameters parameters)
        {
            Model = parameters;
            base.ApplyParameters(parameters);
            RefreshData();

            // Children are reached through As<>, so InitializeData must have spawned them before
            // parameters are applied again.
            Description.As<ResearchDetailsDescriptionWidget>().ApplyParameters(Description.Parameters);
            LevelLabel.As<LabelWidget>().SetText(LevelLabel.Parameters.Text);
            LevelProgressBar.As<ProgressBar_OLD>().SetValue(_progressBarParams.NormalizedValue);
            AddRemoveTaskWidget();
        }

        private IPromise AddRemoveTaskWidget()
        {
            bool showTaskWidget = Model.TaskToShow != null;
            // When existence differs from what the model wants, the widget is added or removed.
            // When both task and widget exist, the widget only gets a model for the new task.
            if (TaskWidgetExists != showTaskWidget)
            {
                return showTaskWidget ? Promise.All(AddTaskWidget()) : Promise.All(RemoveTaskWidget());
            }

            if (Model.TaskToShow != null && TaskWidgetExists)
            {
                TaskDisplay.As<ScreenTaskWidget>()
                           .ApplyParameters(new TaskWidgetModel(Model.TaskToShow));
            }

            return Promise.Resolved();
        }

        private IPromise AddTaskWidget()
        {
            return SpawnContentInLayout(TaskDisplay, new TaskWidgetModel(Model.TaskToShow));
        }

        private IPromise RemoveTaskWidget()
        {
            TaskDisplay.Dispose();
            // Clearing the instance after Dispose makes TaskWidgetExists false, so a later task
            // spawns a new widget.
            TaskDisplay.contentInstance = null;
            return Promise.Resolved();
        }

        private bool TaskWidgetExists => TaskDisplay.contentInstance != null;
    }

    public class ResearchDetailsHeaderParameters : WidgetParameters
    {
        public ITask TaskToShow { get; private set; }
        public ResearchWod CurrentResearch { get; private set; }
        public ResearchWod NextResearch { get; private set; }
        public ResearchCharacteristicWod Characteristic { get; private set; }

        /// <summary>
        /// Sets all four values at once and returns the same object so the call can be chained.
        /// </summary>
        public ResearchDetailsHeaderParameters Set(ITask taskToDisplay, ResearchWod current, ResearchWod next, ResearchCharacteristicWod characteristic)
        {
            TaskToShow = taskToDisplay;
            CurrentResearch = current;
            NextResearch = next;
            Characteristic = characteristic;
            return this;
        }
    }
}
/** @} */ // end of Research
