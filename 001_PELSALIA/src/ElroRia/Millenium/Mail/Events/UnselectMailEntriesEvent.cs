using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;

namespace ElroRia.Millenium.Mail.Events
{
    /// <summary>
    /// Event which is triggered when the current selection of the player should be conceled
    /// </summary>
    public sealed class UnselectMailEntriesEvent : MailRequestEvent
    {
        public UnselectMailEntriesEvent()
        {
        }

        public UnselectMailEntriesEvent Set(List<string> mailIds, Category mailCategory)
        {
            // The ids and category are passed to the base event's SetArgs unchanged; this class
            // only returns itself for chaining.
            SetArgs(mailIds, mailCategory);
            return this;
        }
    }
}
