/*
 * Asks the UI, through events, to highlight a world transform with a localized hint and an
 * optional rotated hand pointer. Subclasses pass their target to ShowHighlight. After base.End
 * runs, End registers a revert callback that sends RemoveTutorialHighlightEvent.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class HighlightWorldObjectInstruction : TutorialInstruction
    {
        [SerializeField]
        protected LocalizationKey _hintLocalizationKey;
        [SerializeField]
        protected bool ShouldDisplayHand = true;
        [SerializeField]
        protected TutorialHint.HorizontalAlign HintHorizontalAlign;
        [SerializeField]
        protected TutorialHint.VerticalAlign HintVerticalAlign;
        [SerializeField]
        protected float HandRotation;

        /// <summary>
        /// Builds one ShowHighlightEvent from the serialized hint key, alignments and hand
        /// settings. HandRotation is passed even when ShouldDisplayHand is false.
        /// </summary>
        protected void ShowHighlight(Transform transform)
        {
            EventsManager.SendEvent(new ShowHighlightEvent()
                .Set(transform, _hintLocalizationKey)
                .SetHintHorizontalAlign(HintHorizontalAlign)
                .SetHintVerticalAlign(HintVerticalAlign)
                .SetShouldDisplayHandWithRotation(ShouldDisplayHand, HandRotation));
        }

        public override void End()
        {
            base.End();

            // The callback is registered after base.End has already run.
            AddRevertCallback(() =>
            {
                EventsManager.SendEvent<RemoveTutorialHighlightEvent>(new RemoveTutorialHighlightEvent());
            });
        }
    }
}
