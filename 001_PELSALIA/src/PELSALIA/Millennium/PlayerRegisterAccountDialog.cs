/*
 * Collects an email and password and sends them as a registration query, then waits for a link,
 * update or registration result event. BlockClosing is set while a request is pending, so the
 * negative action is ignored, and any failure event clears it. Any success event continues the
 * base affirmative flow. The affirmative button follows input validation from the content and is
 * disabled again while a request is in flight.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Moonshots.CoreTracking;
using Com.Elroria.Millennium.Protobuf;

namespace PELSALIA.Millennium
{
    public class PlayerRegisterAccountDialog : DialogWidget<PlayerCreateAccountDialogParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(PlayerRegisterAccountContent))]
        protected SlotContent Content = default;

        [SerializeField]
        protected LocalizationKey MessageKey = default;

        /// <summary>
        /// True from sending a request until a failure event arrives; success events leave it set.
        /// </summary>
        protected bool BlockClosing = false;

        /// <summary>
        /// Funnel event names sent to core tracking; they are serialized, so each instance can
        /// change them.
        /// </summary>
        [SerializeField]
        protected string CloseTracking = "ACCOUNT_REGISTER_CLOSE_TAPPED";

        [SerializeField]
        protected string RegisterDialogRegisterButtonPressed = "ACCOUNT_REGISTER_REGISTER_TAPPED";

        public string Email { get; set; }
        public string Password { get; set; }

        protected override IPromise InitializeData()
        {
            // Reset on each initialization so the dialog starts out closable.
            BlockClosing = false;

            // The content is spawned only after the base initialization promise resolves.
            return base.InitializeData()
                .ThenSequence(() => {
                    var content = new PlayerRegisterAccountContentParameters();
                    content.OnValidateInput = OnValidateInput;
                    content.MessageKey = MessageKey;

                    return SpawnContentInLayout(Content, content);
                });
        }
            
        public override void OnInitialized()
        {
            base.OnInitialized();

            // Disabled until the content reports valid input through OnValidateInput.
            ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = false;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            
            this.Listeners()
                .Add<LinkEmailFailedEvent>(OnLinkEmailFailedEvent)
                .Add<LinkEmailSucceededEvent>(OnLinkEmailSucceededEvent)
                .Add<EmailUpdatedEvent>(OnEmailUpdatedEvent)
                .Add<EmailUpdateFailedEvent>(OnEmailUpdateFailedEvent)
                .Add<RegistrationFailedEvent>(OnRegistrationFailedEvent)
                .Add<RegistrationSuccessEvent>(OnRegistrationSuccessEvent);
        }

        protected override void RemoveListeners()
        {
            this.Listeners()
                .RemoveAll();

            base.RemoveListeners();
        }

        protected override void OnAffirmative()
        {
            Systems.Get<CoreTrackingSystem>().SendClientFunnel(RegisterDialogRegisterButtonPressed);
            SendServerRegistrationRequest();
        }

        protected override void OnNegative()
        {
            // The close tap is tracked even when the close is then blocked.
            Systems.Get<CoreTrackingSystem>().SendClientFunnel(CloseTracking);

            if (BlockClosing)
            {
                return;
            }
                
            base.OnNegative();
        }

        public override void Close()
        {
            base.Close();

            // With TryRegisterOnClose set, closing while no request is pending sends a query with
            // a null email and password. After a success, BlockClosing is still true, so nothing
            // is sent.
            if (!BlockClosing && Model.TryRegisterOnClose)
            {
                EventsManager.SendEvent(new RegistrationQueryEvent(null, null));
            }
        }

        private void OnLinkEmailSucceededEvent(LinkEmailSucceededEvent eventData)
        {
            base.OnAffirmative();
        }
        private void OnLinkEmailFailedEvent(LinkEmailFailedEvent eventData)
        {
            BlockClosing = false;
        }
        
        private void OnRegistrationFailedEvent(RegistrationFailedEvent eventdata)
        {
            BlockClosing = false;
        }

        private void OnRegistrationSuccessEvent(RegistrationSuccessEvent eventdata)
        {
            base.OnAffirmative();
        }

        private void OnEmailUpdatedEvent(EmailUpdatedEvent eventData)
        {
            base.OnAffirmative();
        }

        private void OnEmailUpdateFailedEvent(EmailUpdateFailedEvent eventData)
        {
            BlockClosing = false;
        }

        private void OnValidateInput(bool isValid)
        {
            ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = isValid;
        }

        private void SendServerRegistrationRequest()
        {
            // The button is disabled so that another tap does not send a second query; in this
            // class only OnValidateInput re-enables it.
            BlockClosing = true;
            ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = false;
            // The credentials are copied to the public Email and Password properties before the
            // query is sent.
            Email = Content.As<PlayerRegisterAccountContent>().Email;
            Password = Content.As<PlayerRegisterAccountContent>().Password;
            EventsManager.SendEvent(new RegistrationQueryEvent(Email, Password));
        }
    }
}
