/*
 * Serializable settings for the top-bar currency label: a title as a localization key or a raw
 * string, background and title colours, whether the icon shows, and the resource whose value is
 * displayed, wrapped in a slot content.
 */
using System;
using UnityEngine;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats.Resources;

namespace ElroRia.Millenium.UI.Widgets.Labels.Customization
{
    [Serializable]
    public class TopHudHardCurrencyLabelParameters : WidgetParameters
    {
        public LocalizationKey TitleTextLocKey;
        public string TitleText;
        public ColorReference BackgroundColor;
        public ColorReference TitleTextColor;

        public bool UseIcon;

        public ResourceModel ResourceModel;
    }
    
    [Serializable]
    public class TopHudHardCurrencyLabelSlotContent : SlotContent
    {
        public TopHudHardCurrencyLabelParameters Parameters = new TopHudHardCurrencyLabelParameters();
    }
}
