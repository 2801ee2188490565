/*
 * Dimensions and fonts for one button type. ButtonWidget.ApplyType copies them onto the button
 * rect, the layout elements, the icon rects and both text components.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    // Holds values for button dimensions
    [ExecuteInEditMode]
    public class ButtonTypeConfig : ScriptableObject
    {
        [Header ("Button")]
        public Vector2 ButtonSize;
        public float InlineHeight;
        public float InlineBottomMargin;
        public float ContentLeftOffset;

        [Header ("Icon")]
        public Vector2 IconSize;
        public Vector2 InlineIconSize;

        [Header ("Text")]
        public int TextSize;
        public Font TextFont;
        public int InlineTextSize;
        public Font InlineTextFont;
    }
}
