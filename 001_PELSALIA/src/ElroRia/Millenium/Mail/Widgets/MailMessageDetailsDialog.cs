/*
 * Dialog that shows one mail message in full: it spawns a single message entry for the model's
 * message and mail with short format off, next to the base dialog content.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Mail.Parameters;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public class MailMessageDetailsDialog : NewDialogWidget<MailMessageDetailsDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(MailMessageEntry))] protected SlotContent MessageEntry;

        protected override IPromise InitializeData()
        {
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(MessageEntry, new MailMessageEntryParameters { Message = Model.Message, IsShortFormat = false, Mail = Model.Mail }));
        }
    }
}
