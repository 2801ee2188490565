/*
 * Text style, icon margin for empty text, content margin options and icon dimensions for one
 * expanding button type; IconDimension defaults to (-1, -1).
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class ExpandingButtonTypeConfig : ScriptableObject
    {
        [Header("Text")]
        public TextStyleConfig TextStyle;

        [Header("Icon")]
        public int IconMarginIfTextEmpty;

        [Header("Content")]
        public bool ForceMargin;
        public int Margin;

        public Vector2 IconDimension = new Vector2(-1f,-1f);
    }
}
