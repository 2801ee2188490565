/*
 * Turns a transform found earlier in the tree into a highlight request: OnUpdate validates the
 * shared transform, copies the inspector settings into a ShowHighlightEvent, attaches a timeout
 * and its cancelling event types when a duration is set, and sends it through EventsManager. The
 * task never waits on the highlight and finishes in a single update.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Shared;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

namespace PELSALIA.Millennium.Behaviors.Actions
{

    /// <summary>
    /// Task to highlight a found UI element
    /// </summary>
    [TaskCategory("UI"), TaskDescription("Highlights a UI entry, it should be removed automatically when the view is unloaded"),
     TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Highlight.png")]
    public class HighlightEntryTask : Action
    {
        [Tooltip("Transform provided by a shared variable in the tree. Should be used with a FindView task")]
        public SharedTransform InputTransformToHighlight;

        [Tooltip("Horizontal align of the hint, only used if InputDisplayHint is true")]
        public TutorialHint.HorizontalAlign InputHintHorizontalAlign;

        [Tooltip("Vertical align of the hint, only used if InputDisplayHint is true")]
        public TutorialHint.VerticalAlign InputHintVerticalAlign;

        [Tooltip("Margin of the hint, only used if target is a UI element")]
        public TutorialUIHighlightMargin InputHighlightMargin;

        [Tooltip("Text displayed on the hint, only used if InputDisplayHint is true")]
        public SharedLocalizationKey InputHintLocalizationKey;

        public bool InputDisplayHint = true;

        [Tooltip("Indicates if it should display a hand over the highlight")]
        public bool InputDisplayHand = true;

        [Tooltip("Rotation of pointing hand of the hint, only used if InputDisplayHint is true")]
        public float InputHandRotation;

        [Tooltip("Seconds the highlight should be present, before it disappears. Leave as zero for a permanent highlight")]
        public float InputSecondsToDisplay;

        [Tooltip("Events to cancel the temporal highlight when triggered. Ignored when highlight is permanent")]
        public ScriptableGameEventType[] InputCancelTempHighlightOnEvents;

        /// <summary>
        /// Overrides the update call to highlight the UI widget
        /// </summary>
        /// <returns>Returns Success when the target could be set, failure otherwise</returns>
        public override TaskStatus OnUpdate()
        {
            // A missing shared variable or an empty value fails at once, before any event is
            // built.
            if (InputTransformToHighlight == null || InputTransformToHighlight.Value == null)
            {
                return TaskStatus.Failure;
            }

            // Every inspector setting goes on the event, including hint alignment and text even
            // when InputDisplayHint is false; the tooltips describe those as ignored in that case.
            ShowHighlightEvent @event = new ShowHighlightEvent()
                                       .Set(InputTransformToHighlight.Value, InputHintLocalizationKey.Value)
                                       .SetShouldDisplayHandWithRotation(InputDisplayHand, InputHandRotation)
                                       .SetHintHorizontalAlign(InputHintHorizontalAlign)
                                       .SetHintVerticalAlign(InputHintVerticalAlign)
                                       .SetHighlightMargin(InputHighlightMargin)
                                       .SetShouldDisplayHint(InputDisplayHint);

            // Only a positive duration makes the highlight temporary; zero keeps it permanent and
            // the cancel list is then never read. For example, 3.0 yields a three-second
            // highlight.
            if (InputSecondsToDisplay > 0.0f)
            {
                Type[] eventsToCancel = null;
                // A null cancel array passes null to SetDisplayForSeconds; otherwise each
                // scriptable entry is resolved to its runtime event Type at the same index.
                if (InputCancelTempHighlightOnEvents != null)
                {
                    eventsToCancel = new Type[InputCancelTempHighlightOnEvents.Length];
                    for (int i = 0; i < InputCancelTempHighlightOnEvents.Length; i++)
                    {
                        ScriptableGameEventType gameEventType = InputCancelTempHighlightOnEvents[i];
                        eventsToCancel[i] = gameEventType.GetEventType();
                    }
                }

                @event.SetDisplayForSeconds(InputSecondsToDisplay, eventsToCancel);
            }

            // Success here only means the request was sent; the task does not wait for or check
            // the highlight.
            EventsManager.SendEvent(@event);
            return TaskStatus.Success;
        }
    }
}
