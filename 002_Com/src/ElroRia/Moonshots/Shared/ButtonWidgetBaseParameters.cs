/*
 * Shared button settings: a click callback that must be set in code, and a label given as a
 * localization key or as text.
 */
using System;
using UnityEngine.Serialization;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ButtonWidgetBaseParameters : WidgetParameters
    {
        public Action Action { get; set; }

        public LocalizationKey LocId;
        /// <summary>
        /// Loads data saved under the old field name into LocalizedText.
        /// </summary>
        [FormerlySerializedAs("TitleText_DoNotUse")]
        public string LocalizedText;
    }
}
