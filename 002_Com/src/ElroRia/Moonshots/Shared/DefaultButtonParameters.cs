/*
 * Full settings for DefaultButtonWidget: style and size assets, a label, an optional inline icon
 * and text, a main icon with its colour and size, and the initial enabled and visible flags.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class DefaultButtonParameters : ButtonWidgetBaseParameters
    {
        public DefaultButtonStyleConfig Style;
        public DefaultButtonSizeConfig Size;
        public UnityEngine.Sprite OptionalInlineIcon;
        public string OptionalInlineText;
        public UnityEngine.Sprite Icon;
        public ColorReference IconColor;
        /// <summary>
        /// A value of -1 leaves the icon size alone; any other value, including the default 0,
        /// gives a square icon of that size.
        /// </summary>
        public int IconSize;
        public float IconSizeFactor;

        public bool Enabled = true;
        public bool Visible = true;

        /// <summary>
        /// Copies every field except IconSizeFactor and Action, so the copy's icon factor is 0 and
        /// its callback is null.
        /// </summary>
        public DefaultButtonParameters Clone()
        {
            var parameters = new DefaultButtonParameters()
            {
                Style = Style,
                Size = Size,
                LocId = LocId,
                LocalizedText = LocalizedText,
                OptionalInlineIcon = OptionalInlineIcon,
                OptionalInlineText = OptionalInlineText,
                Icon = Icon,
                IconColor = IconColor,
                IconSize = IconSize,
                Enabled = Enabled,
                Visible = Visible
            };
            return parameters;
        }
    }
}
