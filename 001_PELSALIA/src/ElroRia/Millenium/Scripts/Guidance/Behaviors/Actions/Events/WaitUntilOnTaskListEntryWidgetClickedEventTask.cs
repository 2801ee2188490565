/*
 * Behavior tree task that waits for a task-list entry click and accepts it only when the clicked
 * entry's wod id and its associated action both match the configured inputs. GetGameEventToListen
 * names the event type to wait for, and IsGameEventExpected sorts each received event into accept,
 * reject or ignore.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Scripts.Tasks.Events;

namespace ElroRia.Millenium.Scripts.Guidance.Behaviors.Actions.Events
{
    [TaskCategory("Events")]
    [TaskDescription("Waits until any given event is received. Only the expected one by this class will succeed, all others will fail. Fails when the type was not one of the expected ones or the item wod id doesn't match")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Hearing.png")]
    public class WaitUntilOnTaskListEntryWidgetClickedEventTask : PELSALIA.Millennium.Behaviors.Actions.WaitUntilEventTask
    {
        /// <summary>
        /// Actions are compared with ==, and an empty array means no click of this type can ever be
        /// accepted.
        /// </summary>
        public OnTaskListEntryWidgetClickedEvent.TaskAssociatedAction[] InputAssociatedActionToAccept;
        [Tooltip("Wod Id that the task is targeting, ignored when zero")] 
        public SharedInt InputTargetWodId;

        protected override Type GetGameEventToListen()
        {
            return typeof(OnTaskListEntryWidgetClickedEvent);
        }

        protected override ReactToEventType IsGameEventExpected(IGameEvent gameEvent)
        {
            if (gameEvent is OnTaskListEntryWidgetClickedEvent taskListEntryWidgetClickedEvent)
            {
                var targetWodId = InputTargetWodId.Value;
                // Zero acts as a wildcard. With a target of 0 any entry passes this check, while a
                // target of 42 only passes an entry whose ActiveTaskWodItemId is 42. The action
                // check still applies in both cases.
                if (targetWodId == 0 || targetWodId == taskListEntryWidgetClickedEvent.ActiveTaskWodItemId)
                {
                    for (int i = 0; i < InputAssociatedActionToAccept.Length; i++)
                    {
                        var reference = InputAssociatedActionToAccept[i];
                        if (reference == taskListEntryWidgetClickedEvent.AssociatedAction)
                        {
                            return ReactToEventType.AcceptEvent;
                        }
                    }
                }

                // Reached when the wod id differs or when none of the listed actions matches.
                return ReactToEventType.RejectEvent;
            }
            // Events of any other type are ignored rather than rejected.
            return ReactToEventType.IgnoreEvent;
        }
    }
}
