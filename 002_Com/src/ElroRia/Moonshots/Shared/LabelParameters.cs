/*
 * Parameters for LabelWidget: style, localization key, raw text, rich-text and raycast flags, plus
 * a runtime LocalizedText.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class LabelParameters : WidgetParameters
    {
        public TextStyleConfig TextStyle;
        public LocalizationKey LocId;
        public string Text;
        public bool RichText;
        public bool IsRaycastTarget;

        public string LocalizedText { get; set; }

        /// <summary>
        /// A shallow copy: the clone shares the same TextStyle and LocId objects with this
        /// instance.
        /// </summary>
        public LabelParameters Clone()
        {
            return new LabelParameters
            {
                TextStyle = TextStyle,
                LocId = LocId,
                Text = Text,
                RichText = RichText,
                LocalizedText = LocalizedText,
                IsRaycastTarget = IsRaycastTarget
            };
        }
    }
}
