/*
 * Shows one selectable category row in a list: a name label, a select button, an arrow and an icon
 * that is visible only while a matching task is running. The parameters carry the category id, the
 * display text and the task type to check. The widget spawns its four child slots together, then
 * asks the task system for active tasks of that type and lets a subclass decide, through
 * IsInProgress, whether to show the icon. Pressing the button passes the category id to the
 * caller's callback.
 */
using System.Collections.Generic;
using System;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Tasks;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Entries
{
    public class ProgressCategoryEntryParameters : WidgetParameters
    {
        /// <summary>
        /// Passed unchanged to OnEntrySelected; it stays -1 if the caller never sets it.
        /// </summary>
        public int CategoryId = -1;
        public string CategoryNameId;

        /// <summary>
        /// Task type given to the task system's GetTasksForType whenever the in-progress icon is
        /// refreshed.
        /// </summary>
        public string QueueTaskType = "RESEARCH";

        public Action<int> OnEntrySelected;
    }

    public abstract class ProgressCategoryEntryWidget<T> : ListEntry<T> where T : ProgressCategoryEntryParameters, new()
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent NameLabel;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent InProgressIcon;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent SelectButton;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent ArrowIcon;

        /// <summary>
        /// Receives the active tasks of QueueTaskType; returning true shows the in-progress icon.
        /// </summary>
        protected abstract bool IsInProgress(IList<ITask> activeTasks);

        protected ProgressCategoryEntryWidget()
        {
        }

        protected override IPromise InitializeData()
        {
            NameLabel.Parameters.Text = Model.CategoryNameId;
            SelectButton.Parameters.Action = OnEntrySelected;

            // UpdateInProgress touches the icon's content instance, so it runs only after all four
            // spawns have resolved.
            return Promise.All(
                    SpawnContentInLayout(SelectButton, SelectButton.Parameters),
                    SpawnContentInLayout(NameLabel, NameLabel.Parameters),
                    SpawnContentInLayout(InProgressIcon, InProgressIcon.Parameters),
                    SpawnContentInLayout(ArrowIcon, ArrowIcon.Parameters))
                .Then(UpdateInProgress);
        }

        private void OnEntrySelected()
        {
            // The callback is optional; with none set, the button press does nothing.
            if (Model.OnEntrySelected != null)
            {
                Model.OnEntrySelected(Model.CategoryId);
            }
        }

        protected void UpdateInProgress()
        {
            var activeTasks = Systems.Get<MillenniumTaskSystem>().GetTasksForType(Model.QueueTaskType);
            InProgressIcon.contentInstance.Visible = IsInProgress(activeTasks);
        }
    }
}
