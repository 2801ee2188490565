/*
 * Badge asset that reports MailSystem's total unread mails value to the owner callback each time
 * Initialize or a configured event triggers a check.
 */
using UnityEngine;
using ElroRia.Millenium.Mail;
using ElroRia.Millenium.Mail.Widgets;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "MailUnreadMessagesBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/MailUnreadMessagesBadgeConfig")]
    public class MailUnreadMessagesBadgeConfig : BadgeConfigBase
    {
        public override void CheckForChanges()
        {
            var badgeValue = Systems.Get<MailSystem>().GetTotalUnreadMails();
            OnCheckForChanges(badgeValue);
        }
    }
}
