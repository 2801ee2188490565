/*
 * Model for an image widget: sprite, colour and display options, with chainable setters and a
 * shallow copy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ImageParameters : WidgetParameters
    {
        public Sprite Sprite;
        public ColorReference Color;
        public bool PreserveAspect;
        /// <summary>
        /// Nullable, so an unset image type or fill flag can be told apart from a chosen value.
        /// </summary>
        public Image.Type? ImageType;
        public bool? FillCenter;

        private string _spriteId;

        /// <summary>
        /// When no id is set, it falls back to the current sprite's name, so a new sprite is followed.
        /// </summary>
        public string SpriteId
        {
            get
            {
                return string.IsNullOrEmpty(_spriteId) && Sprite != null ? Sprite.name : _spriteId;
            }
            set => _spriteId = value;
        }

        /// <summary>
        /// Each Set returns this, so calls can be chained.
        /// </summary>
        public ImageParameters Set(Sprite sprite)
        {
            Sprite = sprite;
            return this;
        }

        public ImageParameters Set(ColorReference color)
        {
            Color = color;
            return this;
        }

        public ImageParameters Set(bool preserveAspect)
        {
            PreserveAspect = preserveAspect;
            return this;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: the clone shares the sprite and other reference
        /// fields and keeps any explicit sprite id.
        /// </summary>
        public ImageParameters Clone()
        {
            return (ImageParameters)this.MemberwiseClone();
        }
    }
}
