/*
 * List-entry badge that counts MailSystem's unread mails in the configured category. It uses the
 * category's numeric value as the entry id instead of EntryId.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using UnityEngine;
using ElroRia.Millenium.Mail;
using ElroRia.Millenium.Mail.Widgets;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "MailInboxBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/MailUnreadBadgeConfig")]
    public class MailUnreadBadgeConfig : ListEntryBadgeConfigBase
    {
        public Com.Elroria.Millennium.Protobuf.Mail.Category Category = default;
        
        protected override int GetBadgeValue()
        {
            return Systems.Get<MailSystem>().GetUnreadMailsCountByCategory(Category);
        }
        public override int GetId()
        {
            return (int) Category;
        }
    }
}
