/*
 * Game event that carries the action a task list entry click asks for, plus the WOD item id of
 * that task. Set fills both values and returns the same instance, so a call can be chained.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Tasks.Events
{
    public class OnTaskListEntryWidgetClickedEvent : GameEvent
    {
        public enum TaskAssociatedAction
        {
            SpeedUp,
            FreeSkip,
            AllianceHelp,
            View
        }

        public TaskAssociatedAction AssociatedAction { get; private set; }
        public int ActiveTaskWodItemId { get; private set; }

        public OnTaskListEntryWidgetClickedEvent Set(TaskAssociatedAction associatedAction, int activeTaskWodItemId)
        {
            AssociatedAction = associatedAction;
            ActiveTaskWodItemId = activeTaskWodItemId;
            return this;
        }
    }
}
