/*
 * Matches an on-screen widget by both its text localization key and its wod id. It returns the
 * widget's transform on a match and null otherwise.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("UI")]
    [TaskDescription("Finds a UI entry given specific parameters on screen")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
    public class FindEntryByWodIdAndTextTask : FindWidgetToHighlightTask
    {
        public SharedLocalizationKey InputLocalizationKey;
        public SharedInt InputEntryWodId;
        
        protected override Transform DoesTargetMatch(Widget target)
        {
            LocalizationKey targetLocalizationKey = InputLocalizationKey.Value;
            IHasText textContainer = target as IHasText;
            // && binds tighter than ||. A null target key therefore skips the text test, and any
            // widget, with or without text, goes on to the wod id check.
            if (textContainer != null && textContainer.LocalizationKey == targetLocalizationKey ||
                targetLocalizationKey == null)
            {
                IHasWodId hasWodId = target as IHasWodId;
                // The wod id must match in every case, and a widget that does not implement
                // IHasWodId never matches.
                if (hasWodId != null && hasWodId.GetWodId() == InputEntryWodId.Value)
                {
                    return target.transform;
                }
            }
            return null;
        }
    }
}
