/*
 * Badge config whose value is 1 while the account has an email that is not confirmed. It is 0 when
 * the email is confirmed or none is set, which makes a spawner remove its badge.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class UnconfirmedAccountBadgeConfig : BadgeConfigBase
    {
        public override void CheckForChanges()
        {
            int newValue = 0;
            if (!string.IsNullOrEmpty(Systems.Get<AccountSystem>().PlayerEmail))
            {
                newValue = Systems.Get<AccountSystem>().IsEmailConfirmed ? 0 : 1;
            }
            OnCheckForChanges(newValue);
        }
    }
}
