using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Scripts.UI.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    /// <summary>
    /// Task to provide a sprite and then use the FindView utility to assist in localization timing, timing mostly
    /// </summary>
    [TaskCategory("UI"), TaskDescription("Finds a UI entry given specific parameters on screen"),
     TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}FindInPage.png")]
    public class FindWidgetBySpriteTask : FindWidgetToHighlightTask
    {
        /// <summary>
        /// Sprite the candidate must show. Leaving it unassigned makes every candidate match, so
        /// the first widget found is taken.
        /// </summary>
        public Sprite InputSpriteToLocate;

        protected override Transform DoesTargetMatch(Widget target)
        {
            // The null check sits after the type test, so a null sprite matches any widget,
            // including ones that don't implement IHasSprite.
            if ((target is IHasSprite hasLocKeyComponent && hasLocKeyComponent.Sprite == InputSpriteToLocate)
                 || InputSpriteToLocate == null)
            {
                return target.transform;
            }

            return null;
        }
    }
}
