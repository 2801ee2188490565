/*
 * Builds the parameters for a tutorial hint widget through chained setters that each return the
 * same instance. The properties have private setters, so these methods are the only way to fill
 * them. CreateFrom copies the text and both alignments from a ShowHighlightEvent and leaves
 * Position at zero.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class TutorialHintParameters : WidgetParameters
    {
        public LocalizationKey TextLocalizationKey { get; private set; }
        public Vector3 Position { get; private set; }
        public TutorialHint.HorizontalAlign HintHorizontalAlign { get; private set; }
        public TutorialHint.VerticalAlign HintVerticalAlign { get; private set; }

        public TutorialHintParameters Set(LocalizationKey textLocalizationKey)
        {
            TextLocalizationKey = textLocalizationKey;
            // Set resets Position to zero, so SetPosition has to be called after Set, not before,
            // to keep a custom position.
            Position = Vector3.zero;
            return this;
        }

        public TutorialHintParameters SetPosition(Vector3 position)
        {
            Position = position;
            return this;
        }

        public TutorialHintParameters SetHintHorizontalAlign(TutorialHint.HorizontalAlign hintHorizontalAlign)
        {
            HintHorizontalAlign = hintHorizontalAlign;
            return this;
        }

        public TutorialHintParameters SetHintVerticalAlign(TutorialHint.VerticalAlign hintVerticalAlign)
        {
            HintVerticalAlign = hintVerticalAlign;
            return this;
        }

        public static TutorialHintParameters CreateFrom(ShowHighlightEvent eventData)
        {
            return new TutorialHintParameters().Set(eventData.HintText)
                                               .SetHintHorizontalAlign(eventData.HintHorizontalAlign)
                                               .SetHintVerticalAlign(eventData.HintVerticalAlign);
        }
    }
}
