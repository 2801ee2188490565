/*
 * Finds a DefaultButtonWidget among the instruction's target widgets and replaces its inline text
 * with a formatted time string. BeginWithTargets starts
 * HighlightWidgetInstruction.FindCorrectTarget as a coroutine on UpdatesSystem, passing
 * FindTargetFunction as the match test. On a match, the test writes the text and ends the step
 * before it returns true.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/OverrideButtonTimer")]
    public class OverrideButtonTimerTutorialInstruction : ApplyWidgetsStateTutorialInstruction
    {
        [SerializeField]
        private LocalizationKey _localizationKey;
        [SerializeField]
        [FormerlySerializedAs("TimeToShow")]
        private int _timeToShow;

        protected override void BeginWithTargets(Widget[] targets)
        {
            // The search runs as a coroutine, so Begin returns before any widget is matched.
            Systems.Get<UpdatesSystem>().StartCoroutine(HighlightWidgetInstruction.FindCorrectTarget<OverrideButtonTimerTutorialInstruction>(this, targets, FindTargetFunction));
        }

        /// <summary>
        /// Scans in array order and stops at the first match. Returns false for an empty array or
        /// when nothing matches, and in that case End is not called.
        /// </summary>
        bool FindTargetFunction(Widget[] widgets)
        {
            for (var i = 0; i < widgets.Length; i++)
            {
                var widget = widgets[i];
                var hasText = widget as IHasText;
                // Only a DefaultButtonWidget is matched; a null key matches the first such button.
                if (widget is DefaultButtonWidget && (_localizationKey == null || hasText != null && hasText.LocalizationKey == _localizationKey))
                {
                    PerformAction(widget);
                    return true;
                }
            }
            return false;
        }

        void PerformAction(Widget targetWidget)
        {
            // Only DefaultButtonWidget targets are passed here, so the cast is not null.
            OverrideTimer(targetWidget as DefaultButtonWidget);
            End();
        }

        /// <summary>
        /// Changes only the displayed text through SetInlineText, using ToTimeString on
        /// _timeToShow.
        /// </summary>
        void OverrideTimer(DefaultButtonWidget button)
        {
            button.SetInlineText(_timeToShow.ToTimeString());
        }
    }
}
