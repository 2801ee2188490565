/*
 * Badge configuration that reports the number of unread mails in the battle reports category,
 * taken from MailSystem, each time changes are checked.
 */
using ElroRia.Millenium.Mail;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Mail;

namespace PELSALIA.Millennium {
    [UnityEngine.CreateAssetMenu(fileName = "MailUnreadReportsBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/MailUnreadReportsBadgeConfig")]
    public class MailUnreadReportsBadgeConfig : BadgeConfigBase {
        public override void CheckForChanges() {
            int newCount = Systems.Get<MailSystem>().GetUnreadMailsCountByCategory(Category.Battlereports);
            OnCheckForChanges(newCount);
        }
    }
}
