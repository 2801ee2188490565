/*
 * Screen for writing a new mail or a reply, holding a title bar and a compose panel. While the
 * screen is active it hides the HUD footer, and it shows the footer again on deactivate. The title
 * bar's button sends through the compose panel and then waits for one ServerSentMailEvent. Success
 * closes the screen, and each error opens a dialog chosen by unknown receiver names, by the
 * different-alliance code, or else by the server's message. Back first asks for confirmation and
 * closes only through that dialog's affirmative action.
 */
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailComposeScreen : ScreenWidget<MailComposeScreenParameters>
    {
        /// <summary>
        /// OnMailWasSent compares the server's error code with this value to detect a reply to an
        /// alliance mail that the server refused.
        /// </summary>
        private const int DifferentAllianceErrorCode = 884;

        [SerializeField, SlotConstrain(typeof(MailScreenTitleBar))]
        private StringSlotContent TitleBar;
        
        [SerializeField, SlotConstrain(typeof(MailComposeWidget))]
        private SlotContent ComposeItem;
        
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent History;
        
        [SerializeField]
        private AssetReference _mailHistoryScreenReference;
        
        [SerializeField]
        private AssetReference _unknownPlayersDialog;

        [SerializeField]
        private AssetReference _confirmDialog;

        [SerializeField]
        private LocalizationKey _composeMailTitleLocKey;

        [SerializeField]
        private LocalizationKey _replyToMailTitleLocKey;

        [SerializeField]
        private LocalizationKey _uidialogWrongReceiversTitleLocKey;
        
        [SerializeField]
        private LocalizationKey _uidialogWrongReceiversDescLocKey;

        [SerializeField]
        private LocalizationKey _mailSendLocKey;
        
        [SerializeField]
        private LocalizationKey _uidialogLeaveBeforeSendTitleLocKey;

        [SerializeField]
        private LocalizationKey _uidialogLeaveBeforeSendDescLocKey;
        
        [SerializeField]
        private LocalizationKey _uidialogReplyToAllianceIfNotInAllianceTitleLocKey;

        [SerializeField]
        private LocalizationKey _uidialogReplyToAllianceIfNotInAllianceDescLocKey;
        
        [SerializeField]
        private LocalizationKey _uidialogReplyToAllianceIfMemberLeftTitleLocKey;

        [SerializeField]
        private LocalizationKey _uidialogReplyToAllianceIfMemberLeftDescLocKey;

        private DefaultButtonWidget _sendButton;
        private OpenDialog _openDialogIfLeaveBeforeSend;
        /// <summary>
        /// A single event instance is reused, and Activate and Deactivate set its flag before each
        /// send.
        /// </summary>
        private PELSALIA.Millennium.ChangeHudFooterVisibilityEvent _changeHudFooterVisibilityEvent = new PELSALIA.Millennium.ChangeHudFooterVisibilityEvent();

        protected override IPromise InitializeData()
        {
            // The title bar and the compose panel, which gets the mail replied to or the receiver.
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(ComposeItem, new MailComposeWidgetParameters().Set(Model.Mail as MailPlayerData).Set(Model.Receiver)));
        }

        public override void Activate()
        {
            base.Activate();

            EventsManager.SendEvent(_changeHudFooterVisibilityEvent.Set(false));
        }

        public override void Deactivate()
        {
            base.Deactivate();

            EventsManager.SendEvent(_changeHudFooterVisibilityEvent.Set(true));
        }

        private void OnShowMailHistory()
        {
            // The history screen receives this screen's own model as its parameters.
            EventsManager.SendEvent(new OpenScreen().Set(_mailHistoryScreenReference.AssetName, Model));
        }

        private void OnSendMail()
        {
            // The listener is added before sending so it catches the reply; OnMailWasSent removes
            // it after one event. A send refused on the device never answers, so the listener
            // left by it is removed first.
            EventsManager.RemoveListener<ServerSentMailEvent>(OnMailWasSent);
            EventsManager.AddListener<ServerSentMailEvent>(OnMailWasSent);
            ComposeItem.As<MailComposeWidget>().SendMail(false);
        }

        private void OnMailWasSent(ServerSentMailEvent serverSentMailEvent)
        {
            // The listener is removed first, so each send handles exactly one reply.
            EventsManager.RemoveListener<ServerSentMailEvent>(OnMailWasSent);

            // A null Error means the server accepted the mail.
            if (serverSentMailEvent.Error == null)
            {
                Close();
            }
            else if (serverSentMailEvent.UnknownNames != null && serverSentMailEvent.UnknownNames.Count > 0)
            {
                // Only the first unknown name goes into the text, so with two unknown receivers
                // the dialog names just the first.
                var errorDialogParameters = new DialogParameters(_uidialogWrongReceiversTitleLocKey.Key, _uidialogWrongReceiversDescLocKey.Text(serverSentMailEvent.UnknownNames[0]), null);
                EventsManager.SendEvent(new OpenDialog().Set(_unknownPlayersDialog.AssetName, errorDialogParameters, false));
            }
            else if ((int)serverSentMailEvent.Error.Code == DifferentAllianceErrorCode)
            {
                // When no mail is being replied to, this error opens no dialog at all.
                if (Model.Mail != null)
                {
                    // They are trying to reply to an alliance that they already left
                    var allianceSystem = Systems.Get<AllianceSystem>();
                   
                    var mailPlayerData = (MailPlayerData)Model.Mail;
                    // The alliance is taken from the first message of the replied-to mail.
                    var mailAllianceId = mailPlayerData.Details.Messages[0].AllianceId;

                    // This is true when the player's current alliance is the one the mail came
                    // from, and false when the player has no alliance or a different one.
                    bool needsToJoin = allianceSystem.PlayerAlliance != null &&
                                       allianceSystem.PlayerAlliance.AllianceId == mailAllianceId;
                    
                    DialogParameters errorDialogParameters;;
                    // True selects the member-left texts, and false selects the not-in-alliance
                    // texts.
                    if (needsToJoin)
                    {
                        errorDialogParameters = new DialogParameters(_uidialogReplyToAllianceIfMemberLeftTitleLocKey.Key, _uidialogReplyToAllianceIfMemberLeftDescLocKey.Key, null);
                    }
                    else
                    {
                        errorDialogParameters = new DialogParameters(_uidialogReplyToAllianceIfNotInAllianceTitleLocKey.Key, _uidialogReplyToAllianceIfNotInAllianceDescLocKey.Key, null);
                    }
                    
                    // Every error branch reuses the unknown-players dialog asset and changes only
                    // its texts.
                    EventsManager.SendEvent(new OpenDialog().Set(_unknownPlayersDialog.AssetName, errorDialogParameters, false));
                }
            }
            else
            {
                // Any other error shows the server's message under a literal title rather than a
                // localization key.
                var errorDialogParameters = new DialogParameters("Warning", serverSentMailEvent.Error.Message, null);
                EventsManager.SendEvent(new OpenDialog().Set(_unknownPlayersDialog.AssetName, errorDialogParameters, false));
            }
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // The button is configured here because the title bar widget exists only after
            // spawning.
            _sendButton = TitleBar.As<MailScreenTitleBar>().GetButton();
            _sendButton.SetText(_mailSendLocKey);
            _sendButton.SetAction(OnSendMail);
            
            TitleBar.As<MailScreenTitleBar>().SetBackAction(OnBackClicked);
            // The dialog event is built once and sent again on each back press, and Close is its
            // affirmative action.
            _openDialogIfLeaveBeforeSend = new OpenDialog().Set(_confirmDialog.AssetName, new DialogParameters(_uidialogLeaveBeforeSendTitleLocKey.Key, _uidialogLeaveBeforeSendDescLocKey.Key, Close));
        }

        private void OnBackClicked()
        {
            // Asks before leaving; the dialog's affirmative closes the screen.
            EventsManager.SendEvent(_openDialogIfLeaveBeforeSend);
        }
    }
}
