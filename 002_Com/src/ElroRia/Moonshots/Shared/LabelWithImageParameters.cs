/*
 * Parameters for LabelWithImage: optional full child parameter objects, layout overrides, and the
 * SpriteId, Text and TextKey shortcuts that the widget copies into the child parameters. The
 * shortcuts have private setters, so only the constructors, the fluent Set methods and CopyFrom
 * change them.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;
    using UnityEngine;

    [Serializable]
    public class LabelWithImageParameters : WidgetParameters
    {
        public ImageParameters ImageParameters;
        public LabelParameters LabelParameters;
        public RectOffset Padding;
        /// <summary>
        /// -1 means no override, so the widget keeps the layout group's original spacing.
        /// </summary>
        public int Spacing = -1;
        public int LayoutElementWidth = 1;

        public string SpriteId { get; private set; }
        public string Text { get; private set; }
        public LocalizationKey TextKey { get; private set; }

        public LabelWithImageParameters()
        {
        }

        public LabelWithImageParameters(string text, string spriteId)
        {
            SpriteId = spriteId;
            Text = text;
        }

        public LabelWithImageParameters(LocalizationKey textKey, string spriteId)
        {
            SpriteId = spriteId;
            TextKey = textKey;
        }

        public LabelWithImageParameters SetText(string text)
        {
            Text = text;
            return this;
        }

        public LabelWithImageParameters SetText(LocalizationKey textKey)
        {
            TextKey = textKey;
            return this;
        }

        public LabelWithImageParameters SetSprite(string spriteId)
        {
            SpriteId = spriteId;
            return this;
        }

        /// <summary>
        /// Merges another instance into this one. Reference fields are taken only when the source's
        /// is non-null, SpriteId and Text only when non-empty, and Spacing only when not -1, while
        /// LayoutElementWidth is always copied. For example, a source with Spacing -1 and Padding
        /// null keeps this object's spacing and padding but still overwrites LayoutElementWidth,
        /// setting it to 1 if the source kept its default.
        /// </summary>
        public void CopyFrom(LabelWithImageParameters labelWithImageParameters)
        {
            if (labelWithImageParameters != null)
            {
                ImageParameters = labelWithImageParameters.ImageParameters ?? ImageParameters;
                LabelParameters = labelWithImageParameters.LabelParameters ?? LabelParameters;
                TextKey = labelWithImageParameters.TextKey ?? TextKey;
                Padding = labelWithImageParameters.Padding ?? Padding;
                LayoutElementWidth = labelWithImageParameters.LayoutElementWidth;

                if (!string.IsNullOrEmpty(labelWithImageParameters.SpriteId))
                {
                    SpriteId = labelWithImageParameters.SpriteId;
                }

                if (!string.IsNullOrEmpty(labelWithImageParameters.Text))
                {
                    Text = labelWithImageParameters.Text;
                }

                if (labelWithImageParameters.Spacing != -1)
                {
                    Spacing = labelWithImageParameters.Spacing;
                }
            }
        }
    }
}
