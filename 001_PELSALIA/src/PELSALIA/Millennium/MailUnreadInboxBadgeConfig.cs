/*
 * Badge configuration that reports the number of unread mails in the new-messages category, taken
 * from MailSystem, each time changes are checked.
 */
using ElroRia.Millenium.Mail;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Mail;

namespace PELSALIA.Millennium {
    [UnityEngine.CreateAssetMenu(fileName = "MailUnreadInboxBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/MailUnreadInboxBadgeConfig")]
    public class MailUnreadInboxBadgeConfig : BadgeConfigBase {
        public override void CheckForChanges() {
            int newCount = Systems.Get<MailSystem>().GetUnreadMailsCountByCategory(Category.Newmessages);
            OnCheckForChanges(newCount);
        }
    }
}
