/*
 * Highlights a running task from the task system rather than from a view: OnUpdate asks the system
 * for tasks of the chosen type, takes the first that passes the wod id and free-only filters,
 * picks hint text from the task's state, and sends a HighlightTaskActionEvent pairing that task
 * with a prepared ShowHighlightEvent. It succeeds on the first match and fails at once otherwise,
 * with no retry.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{

    /// <summary>
    /// Task to highlight a running task, it uses the MillenniumTaskSystem to find it, so it can be used outside of the regular view lifetime
    /// Use FindRunningTaskTask for view-based tasks.
    /// </summary>
    [TaskCategory("UI"), TaskDescription("Highlights an entry in the task system if a task with the given requirements exists"),
     TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Highlight.png")]
    public class HighlightRunningTask : Action
    {
        public SharedTaskTypeEnum InputTaskTypeToFind;

        /// <summary>
        /// Zero acts as a wildcard; any other value must equal the task's WodItemId.
        /// </summary>
        [Tooltip("Uses this field for matching the correct task with target WodId. Use 0 for ignoring the field.")]
        public SharedInt InputTargetWodId;

        [Tooltip("Searches only for a free to complete task")]
        public bool InputFreeOnlyTask;

        public bool InputDisplayHint = true;

        [Tooltip("Indicates if it should display a hand over the highlight")]
        public bool InputDisplayHand;

        [Tooltip("Horizontal align of the hint, only used if InputDisplayHint is true")]
        public TutorialHint.HorizontalAlign InputHintHorizontalAlign;

        [Tooltip("Vertical align of the hint, only used if InputDisplayHint is true")]
        public TutorialHint.VerticalAlign InputHintVerticalAlign;

        [Tooltip("Margin of the hint, only used if target is a UI element")]
        public TutorialUIHighlightMargin InputHighlightMargin;

        [Tooltip("Text displayed on the hint when task can ask for help, only used if InputDisplayHint is true")]
        public LocalizationKey InputHelpLocKey;

        [Tooltip("Text displayed on the hint when task is free to finish, only used if InputDisplayHint is true")]
        public LocalizationKey InputFreeLocKey;

        [Tooltip("Text displayed on the hint when task can be sped up, only used if InputDisplayHint is true")]
        public LocalizationKey InputSpeedUpLocKey;

        [Tooltip("Rotation of pointing hand of the hint, only used if InputDisplayHint is true")]
        public float InputHandRotation;

        /// <summary>
        /// The default of five seconds only takes effect when a cancel array is also set; see the
        /// check in OnUpdate.
        /// </summary>
        [Tooltip("Amount of seconds to display the highlight before disappearing, ignored when InputCancelHighlightOnEvent is null")]
        public float InputSecondsToDisplay = 5.0f;

        [Tooltip("Cancel highlight when event type is posted, ignored if InputSecondsToDisplay is null")]
        public ScriptableGameEventType[] InputCancelHighlightOnEvent;

        private MillenniumTaskSystem _taskSystem;

        /// <summary>
        /// The system is looked up each time the task starts, so OnUpdate depends on OnStart having
        /// run first.
        /// </summary>
        public override void OnStart()
        {
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
        }

        /// <summary>
        /// Overrides the update call to highlight the tasks
        /// </summary>
        /// <returns>Returns Success when the target could be found, failure otherwise</returns>
        public override TaskStatus OnUpdate()
        {
            // The enum value is turned into the string key that GetTasksForType expects.
            string taskTypeString = TaskType.EnumToStringType(InputTaskTypeToFind.Value);
            var tasksRunning = _taskSystem.GetTasksForType(taskTypeString);
            for (int i = 0; i < tasksRunning.Count; i++)
            {
                ITask candidateTask = tasksRunning[i];
                // For example, a wod id of 0 accepts the first task of the type, while 42 accepts
                // only a task whose WodItemId is 42; tasks are tried in list order.
                if (InputTargetWodId.Value == 0 || InputTargetWodId.Value == candidateTask.WodItemId)
                {
                    if (InputFreeOnlyTask)
                    {
                        // Tasks that do not implement IFreeSkippableTask count as not free, so
                        // free-only mode skips them.
                        if (!(candidateTask is IFreeSkippableTask freeTask) || freeTask.IsFreeToSkip == false)
                        {
                            continue;
                        }
                    }

                    LocalizationKey localizationKey = ChooseLocalizationKey(candidateTask);

                    // No transform is given here; the task itself travels with the event in the
                    // HighlightTaskActionEvent sent below.
                    ShowHighlightEvent highlightEvent = new ShowHighlightEvent()
                                                       .Set(null, localizationKey)
                                                       .SetShouldDisplayHandWithRotation(InputDisplayHand, InputHandRotation)
                                                       .SetHintHorizontalAlign(InputHintHorizontalAlign)
                                                       .SetHintVerticalAlign(InputHintVerticalAlign)
                                                       .SetHighlightMargin(InputHighlightMargin)
                                                       .SetShouldDisplayHint(InputDisplayHint);

                    // Unlike HighlightEntryTask, a timeout is only attached when the cancel array
                    // is non-null; with the default 5 seconds and no array the highlight gets no
                    // duration.
                    if (InputSecondsToDisplay > 0.0f && InputCancelHighlightOnEvent != null)
                    {
                        var eventsToCancel = new System.Type[InputCancelHighlightOnEvent.Length];
                        for (int j = 0; j < InputCancelHighlightOnEvent.Length; j++)
                        {
                            ScriptableGameEventType gameEventType = InputCancelHighlightOnEvent[j];
                            eventsToCancel[j] = gameEventType.GetEventType();
                        }

                        highlightEvent.SetDisplayForSeconds(InputSecondsToDisplay, eventsToCancel);
                    }
                    
                    EventsManager.SendEvent(new HighlightTaskActionEvent().Set(candidateTask, highlightEvent));
                    // Only the first qualifying task is highlighted; later matches are ignored.
                    return TaskStatus.Success;
                }
            }

            // Also reached for an empty task list.
            return TaskStatus.Failure;
        }

        /// <summary>
        /// Chooses the correct localization key based on the action task can have
        /// </summary>
        /// <param name="task">Task to pick the key from</param>
        /// <returns>The localization key</returns>
        private LocalizationKey ChooseLocalizationKey(ITask task)
        {
            // Priority is free, then help, then speed-up: a task that is free to skip and can also
            // request help gets InputFreeLocKey.
            if (task is IFreeSkippableTask freeTask && freeTask.IsFreeToSkip)
            {
                return InputFreeLocKey;
            }

            if (task is IAllianceHelpEligibleTask allianceTask && allianceTask.CanRequestHelp)
            {
                return InputHelpLocKey;
            }

            // Fallback for tasks that are neither free nor eligible for help, including ones
            // implementing neither interface.
            return InputSpeedUpLocKey;
        }
    }
}
