/*
 * Offers a new player three choices: register, log in or postpone. Register and login open the
 * matching dialog with the same parameters model, and each choice sends a funnel tracking event.
 * The _registerOnClose flag is reset on every initialization and cleared by register and login, so
 * closing after either sends no RegistrationQueryEvent. While the flag is still set and the model
 * asks for TryRegisterOnClose, postponing first asks for confirmation and closing sends the
 * registration query.
 */
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class PlayerCreateAccountDialog : DialogWidget<PlayerCreateAccountDialogParameters>
    {
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        protected LabelSlotContent Content;

        [SerializeField] protected PlayerRegisterAccountDialog PlayerRegisterAccountDialog;
        [SerializeField] protected PlayerLoginDialog PlayerLoginDialog;
        [SerializeField] private GenericDialogParameters _areYouSureDialog;

        [SerializeField] protected string RegisterTappedTracking = "ACCOUNT_REGISTER_TAPPED";
        [SerializeField] protected string LoginTappedTracking = "ACCOUNT_LOGIN_TAPPED";
        [SerializeField] protected string LaterTappedTracking = "ACCOUNT_LATER_TAPPED";

        /// <summary>
        /// Stays true until the player picks register or login, and together with
        /// Model.TryRegisterOnClose it decides whether leaving sends a RegistrationQueryEvent.
        /// </summary>
        private bool _registerOnClose = true;

        protected override IPromise InitializeData()
        {
            _registerOnClose = true;
            return base.InitializeData()
                .ThenSequence(
                    () => SpawnContentInLayout(this.Content, this.Content.Parameters));
        }


        public override void OnInitialized()
        {
            base.OnInitialized();
            this.ActionBar.As<DialogActionBar>().AffirmativeButton.Visible = Model.ShowRegisterButton;
        }

        protected override void OnAffirmative()
        {
            // Cleared before the base call, so any close path reached from it sees false and skips
            // the registration query.
            _registerOnClose = false;
            base.OnAffirmative();
            Systems.Get<CoreTrackingSystem>().SendClientFunnel(RegisterTappedTracking);
            EventsManager.SendEvent(new OpenDialog().Set(this.PlayerRegisterAccountDialog.Id, Model, false));
        }

        protected override void OnSecondary()
        {
            _registerOnClose = false;
            base.OnSecondary();
            Systems.Get<CoreTrackingSystem>().SendClientFunnel(LoginTappedTracking);
            EventsManager.SendEvent(new OpenDialog().Set(this.PlayerLoginDialog.Id, Model, false));
        }

        protected override void OnNegative()
        {
            Systems.Get<CoreTrackingSystem>().SendClientFunnel(LaterTappedTracking);
            // When both flags are set, the confirmation dialog's button action sends the
            // registration query and only then closes negatively; otherwise the dialog closes at
            // once.
            if (_registerOnClose && Model.TryRegisterOnClose)
            {
                _areYouSureDialog.SetButtonActions(() =>
                {
                    SendRegistrationAndCloseNegatively();
                });
                OpenGenericDialog openGenericDialog = new OpenGenericDialog(_areYouSureDialog);
                EventsManager.SendEvent(openGenericDialog);
            }
            else
            {
                base.OnNegative();
            }
        }

        protected override void CloseAction()
        {
            // When closing does not go through the negative handler, the registration query is
            // sent here, and SendRegistrationForNewPlayer still checks both flags.
            if (!this.ShouldCallNegativeOnClose)
            {
                SendRegistrationForNewPlayer();
            }
            base.CloseAction();
        }

        private void SendRegistrationAndCloseNegatively()
        {
            SendRegistrationForNewPlayer();
            base.OnNegative();
        }

        private void SendRegistrationForNewPlayer()
        {
            if (_registerOnClose && Model.TryRegisterOnClose)
            {
                EventsManager.SendEvent(new RegistrationQueryEvent(null, null));
            }
        }
    }
}
