/*
 * Applies per-sprite widget states. Each found widget with a sprite is matched against
 * _applyStates: matching entries get their own state and revert callback, and unmatched widgets
 * share the default WidgetState.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ApplyWidgetWithSpriteState")]
    public class ApplyWidgetWithSpriteStateTutorialInstruction : ApplyWidgetsStateTutorialInstruction
    {
        [System.Serializable]
        public class LocalizationKeyWidgetState
        {
            public Sprite                    Sprite;
            public WidgetStateTutorialEffect State;
        }
        
        [Header("Apply Effect to Specific Elements")]
        [SerializeField] private List<LocalizationKeyWidgetState> _applyStates;

        protected override void BeginWithTargets(Widget[] targets)
        {
            var applyTargets = new List<Widget>();

            for (int i = 0; i < targets.Length; i++)
            {
                Widget target               = targets[i];
                var    widgetWithText = target as IHasSprite;

                if (widgetWithText != null)
                {
                    // Entries are matched by Sprite equality with the widget's current sprite, and
                    // the first match wins; widgets that do not implement IHasSprite are ignored.
                    var applyState = _applyStates.Find(apply => apply.Sprite == widgetWithText.Sprite);
                    if (applyState != null)
                    {
                        // A matching entry with no State leaves the widget unchanged, even when a
                        // default WidgetState is set.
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

            // The default group is applied and reverted as one list; an empty list does nothing.
            ApplyWidgetState(applyTargets);
            AddRevertCallback(() => ApplyWidgetState(applyTargets, true));
            End();
        }
    }
}
