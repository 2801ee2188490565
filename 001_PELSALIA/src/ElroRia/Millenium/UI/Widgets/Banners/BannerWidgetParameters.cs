/*
 * Serializable model for a banner: a sprite plus a sprite id. When the id is not set explicitly,
 * it falls back to the sprite's name on first read and is cached from then on.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Banners
{
    [Serializable]
    public class BannerParameters : WidgetParameters, IWidgetModel
    {
        public Sprite Sprite;

        private string _spriteId;
        public string SpriteId
        {
            get
            {
                if (_spriteId == null && Sprite != null)
                {
                    _spriteId = Sprite.name;
                }

                return _spriteId;
            }
            set => _spriteId = value;
        }
    }
    
    [Serializable]
    public class BannerSlotContent : SlotContent
    {
        public BannerParameters Parameters;
    }
}
