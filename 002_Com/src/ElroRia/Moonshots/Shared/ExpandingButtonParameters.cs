/*
 * Settings for an expanding button. The constructor starts Text empty, the hit box offset as a new
 * RectOffset and Action as a no-op, so Action is not null unless it is reassigned.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ExpandingButtonParameters : ButtonWidgetBaseParameters
    {
        public ExpandingButtonParameters()
        {
            Text = string.Empty;
            HitBoxOffset = new RectOffset();

            Action = () => { };
        }

        public ExpandingButtonTypeConfig Type;
        public ButtonStyleConfig Style;
        public string Text;
        public Sprite Icon;
        public AudioAsset audioAsset;
        public RectOffset HitBoxOffset;
    }
}
