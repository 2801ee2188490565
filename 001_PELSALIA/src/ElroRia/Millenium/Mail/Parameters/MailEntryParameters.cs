/*
 * Parameters for one mail list entry, which add click and selection callbacks and a selected flag
 * to the inherited mail data.
 */
using System;

namespace ElroRia.Millenium.Mail.Parameters
{
    public class MailEntryParameters : MailDataParameters
    {
        public Action<MailData> ClickAction;
        public Action<MailData, bool> SelectAction;
        public bool IsSelected;
        
        public MailEntryParameters(MailData mailData, Action<MailData> clickAction, Action<MailData, bool> selectAction, bool isSelected)
        {
            MailData = mailData;
            ClickAction = clickAction;
            SelectAction = selectAction;
            IsSelected = isSelected;
        }
        
        /// <summary>
        /// The parameterless constructor uses no-op callbacks instead of null, so ClickAction and
        /// SelectAction can be invoked without a null check; MailData starts as null.
        /// </summary>
        public MailEntryParameters() : this(null, (a) => { }, (a, b) => { }, false)
        {
            
        }
    }
}
