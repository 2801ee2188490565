/*
 * Runs the mail screen's tab setup and spawns its banner header in parallel, and initialization
 * finishes when both are done.
 */
using ElroRia.Millenium.UI.Widgets.Banners;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailScreen : ScreenWithTabs<ScreenWithTabsParameters>
    {
        [SerializeField] [SlotConstrain(typeof(Banner))]
        private BannerSlotContent Header;

        protected override IPromise InitializeData()
        {
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(Header, Header.Parameters));
        }
    }
}
