/*
 * Works like the sprite variant but is keyed on localization. Widgets that expose text are matched
 * by their LocalizationKey; matched entries get their own effect and revert, and the rest receive
 * the default WidgetState.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ApplyWidgetWithTextState")]
    public class ApplyWidgetWithTextStateTutorialInstruction : ApplyWidgetsStateTutorialInstruction
    {
        [System.Serializable]
        public class LocalizationKeyWidgetState
        {
            public LocalizationKey           LocalizationKey;
            public WidgetStateTutorialEffect State;
        }
        
        /// <summary>
        /// FormerlySerializedAs lets data stored under the old field name _effects still load into
        /// this list.
        /// </summary>
        [FormerlySerializedAs("_effects")]
        [Header("Apply Effect to Specific Elements")]
        [SerializeField] private List<LocalizationKeyWidgetState> _applyStates;

        protected override void BeginWithTargets(Widget[] targets)
        {
            var applyTargets = new List<Widget>();
            for (int i = 0; i < targets.Length; i++)
            {
                Widget target               = targets[i];
                var    widgetWithText = target as IHasText;
                if (widgetWithText != null)
                {
                    // The entry's key is compared with == against the widget's key, and only the
                    // first matching entry is used.
                    var applyState = _applyStates.Find(apply => apply.LocalizationKey == widgetWithText.LocalizationKey);
                    if (applyState != null)
                    {
                        // A match with a null State keeps the widget out of both its own effect
                        // and the default effect.
                        if (applyState.State != null)
                        {
                            ApplyWidgetState(target, applyState.State);
                            AddRevertCallback(() => ApplyWidgetState(target, applyState.State, true));
                        }
                    }
                    else if (WidgetState != null)
                    {
                        applyTargets.Add(target);
                    }
                }
            }
            // End runs right after the calls are queued; the effects themselves land when each
            // widget's initialization callback fires.
            ApplyWidgetState(applyTargets);
            AddRevertCallback(() => ApplyWidgetState(applyTargets, true));
            End();
        }
    }
}
