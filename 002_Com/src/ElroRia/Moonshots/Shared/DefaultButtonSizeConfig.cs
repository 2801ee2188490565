/*
 * Size and sprite set for DefaultButtonWidget: a fixed width and height unless Expanding is set,
 * four layer sprites, a drop shadow switch and the title font size.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [System.Serializable]
    public class DefaultButtonSizeConfig : ScriptableObject
    {
        public bool Expanding;
        public int ButtonWidth;
        public int ButtonHeight;
        public Sprite Decoration;
        public Sprite Fill;
        public Sprite Border;
        public Sprite Shadow;
        public bool UseDropShadow;
        public int TitleTextFontSize;
    }
}
