/*
 * Serializable model for one ProductionEntry: an icon id and a sprite, a localization key or plain
 * title text, the value string and an Index.
 */
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

namespace ElroRia.Millenium.GameResources.Widgets.Production
{
    [Serializable]
    public class ProductionEntryParameters : WidgetParameters
    {
        public string ResourceIconId { get; set; }

        public Sprite ContextIcon;

        public LocalizationKey Title;

        public string TitleText;

        public string Value { get; set; }

        public int Index;
    }
}
