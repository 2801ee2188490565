/*
 * Screen that shows a mail's message history: the header subject widget and the player-to-player
 * content widget both get the mail from the screen's model, and the title bar, header and content
 * are spawned together with the base screen content.
 */
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailMessageHistoryScreen : ScreenWidget<MailComposeScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(ScreenTitleBarBase))] private StringSlotContent TitleBar;

        [SerializeField, SlotConstrain(typeof(MailSubjectWidget))] private MailDataSlotContent Header;

        [SerializeField, SlotConstrain(typeof(MailDetailsPlayerToPlayerWidget))] private MailDataSlotContent Content;

        protected override IPromise InitializeData()
        {
            Header.Parameters.MailData = Model.Mail;
            Content.Parameters.MailData = Model.Mail;

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(Header, Header.Parameters),
                SpawnContentInLayout(Content, Content.Parameters));
        }
    }
}
