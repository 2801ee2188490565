/*
 * Serializable parameters for a mail details list with left and right headers, whose text is given
 * directly or as a localization key, plus the entry prefab and an untyped list of entry
 * parameters. Both headers are shown by default, and a slot content type wraps these parameters.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    [System.Serializable]
    public class MailDetailsListParameters : WidgetParameters
    {
        public bool IsLeftHeaderRichText { get; set; }
        
        public string HeaderLeftText;
        public LocalizationKey HeaderLeftTextLocKey;

        public List<object> ListParameters;

        public string HeaderRightText;
        public LocalizationKey HeaderRightTextLocKey;
        
        public Widget EntryPrefab;
        public Widget EntryHelperPrefab;
        public bool IsRightHeaderShown = true;
        public bool IsLeftHeaderShown = true;
    }
    
    [System.Serializable]
    public class MailDetailsListWithHeaderSlotContent : SlotContent
    {
        public MailDetailsListParameters Parameters;
    }
}
