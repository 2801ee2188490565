/*
 * Serializable settings for a top HUD button, read by TopHudButtonWidget. The localization key
 * wins over TitleText, ResourceModel supplies the observed inline value, and Action becomes the
 * click action. The slot content starts with a default instance.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millennium.Stats.Resources;

namespace ElroRia.Millenium.UI.Widgets.Buttons.Customization
{
    [Serializable]
    public class TopHudButtonParameters : WidgetParameters
    {
        public LocalizationKey TitleTextLocKey;
        public string TitleText;
        public ColorReference BackgroundColor;
        public ColorReference TitleTextColor;
        public Sprite IconSprite;
        public ResourceModel ResourceModel;

        public int StatPosessedIdOverride = 0;
        
        public Action Action;
    }
    
    [Serializable]
    public class TopHudButtonSlotContent : SlotContent
    {
        public TopHudButtonParameters Parameters = new TopHudButtonParameters();
    }
}
