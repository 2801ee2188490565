/*
 * Badge configuration that reports the number of unread mails in the notices category, taken from
 * MailSystem, each time changes are checked.
 */
using ElroRia.Millenium.Mail;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Mail;

namespace PELSALIA.Millennium {
    [UnityEngine.CreateAssetMenu(fileName = "MailUnreadNoticesBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/MailUnreadNoticesBadgeConfig")]
    public class MailUnreadNoticesBadgeConfig : BadgeConfigBase {
        public override void CheckForChanges() {
            int newCount = Systems.Get<MailSystem>().GetUnreadMailsCountByCategory(Category.Notices);
            OnCheckForChanges(newCount);
        }
    }
}
