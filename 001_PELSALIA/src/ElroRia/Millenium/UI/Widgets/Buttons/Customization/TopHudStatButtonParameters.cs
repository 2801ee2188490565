/*
 * Serializable settings for a top HUD stat button: a title as localization key or text, colors, an
 * icon flag, a stat id and a click action. The slot content starts with a default instance.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Buttons.Customization
{
    [Serializable]
    public class TopHudStatButtonParameters : WidgetParameters
    {
        public LocalizationKey TitleTextLocKey;
        public string TitleText;
        public ColorReference BackgroundColor;
        public ColorReference TitleTextColor;
        public bool UseIcon;

        public int StatPosessedId;
        
        public Action Action;
    }
    
    [Serializable]
    public class TopHudStatButtonSlotContent : SlotContent
    {
        public TopHudStatButtonParameters Parameters = new TopHudStatButtonParameters();
    }
}
