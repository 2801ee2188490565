/*
 * A Unity asset that maps each mail category to the widget prefab used for that category's detail
 * content; a lookup returns the widget of the first entry whose category matches.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Config
{
    [Serializable]
    public class MailDetailContentWidgetData
    {
        public MailCategoryType MailCategory;
        public Widget Widget;
    }
    
    [Serializable]
    public sealed class MailContentWidgetConfig : ScriptableObject
    {
        public List<MailDetailContentWidgetData> DetailsWidgetData;

        public Widget GetDetailsWidgetByCategory(MailCategoryType category)
        {
            return DetailsWidgetData.Find(temp=>temp.MailCategory==category).Widget;
        }
    }
}
