/*
 * Serializable settings for a toggle button: a bool callback, its starting state, a label as key
 * or text, and an icon.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class BasicToggleButtonParameters : WidgetParameters
    {
        public Action<bool> Action { get; set; }
        public bool StartingValue;

        public LocalizationKey LocId;
        public string LocalizedText;

        public Sprite Icon;

        /// <summary>
        /// Copies only LocId, LocalizedText and Icon, so the copy's Action stays null and its
        /// StartingValue stays false.
        /// </summary>
        public BasicToggleButtonParameters Clone()
        {
            return new BasicToggleButtonParameters()
            {
                LocId = LocId,
                LocalizedText = LocalizedText,
                Icon = Icon
            };
        }
    }
}
