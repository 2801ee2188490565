/*
 * Serializable parameters for entry buttons, plus the slot content that holds a pre-built instance
 * of them.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Buttons.Customization
{
    [Serializable]
    public class EntryButtonSlotContent : SlotContent
    {
        public EntryButtonWidgetParameters Parameters = new EntryButtonWidgetParameters();
    }
    
    [Serializable]
    public class EntryButtonWidgetParameters : WidgetParameters
    {
        /// <summary>
        /// Only an empty iconName or secondaryIcon argument falls back to the matching sprite's
        /// name, then to string.Empty. A null argument is stored as null.
        /// </summary>
        public EntryButtonWidgetParameters(int id, Action<int> onButtonClicked, string title, string subtitle = "", string iconName = "", bool spawnSecondaryIcon = true, string secondaryIcon = "")
        {
            Id = id;
            OnButtonClicked = onButtonClicked;
            Title = title;
            SubtTitle = subtitle;
            IconName = iconName != string.Empty ? iconName : (Icon != null ? Icon.name : string.Empty);
            SecondaryIconName = secondaryIcon != string.Empty ? secondaryIcon : (SecondaryIcon != null ? SecondaryIcon.name : string.Empty);
            SpawnSecondaryIcon = spawnSecondaryIcon;
        }
        
        /// <summary>
        /// Satisfies the new() constraint of EntryButtonWidgetBase and the slot content's
        /// initializer. It gives placeholder title texts and leaves OnButtonClicked null.
        /// </summary>
        public EntryButtonWidgetParameters()
        {
            OnButtonClicked = null;
            Title = "Title";
            SubtTitle = "subTitle";
            IconName = Icon != null ? Icon.name : string.Empty;
            SecondaryIconName = SecondaryIcon != null ? SecondaryIcon.name : string.Empty;
        }
        
        public Action<int> OnButtonClicked;
        public string Title;
        public string SubtTitle;
        public Sprite SecondaryIcon;
        public Sprite Icon;
        public string SecondaryIconName { get; set; }
        public string IconName { get; set; }
        /// <summary>
        /// Passed back to OnButtonClicked so a single handler can tell buttons apart.
        /// </summary>
        public int Id;
        public bool SpawnSecondaryIcon;
    }
}
