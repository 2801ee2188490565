/*
 * Logs an existing player in with the email and password entered in the embedded content, which
 * does not apply the registration password rules here. TryingToLogin marks a pending
 * AccountSystem.ManualLogin call. While it is set, both action buttons are disabled, the negative
 * action does nothing and closing sends no RegistrationQueryEvent. A failed login clears the flag
 * and enables the buttons again, while a successful one sends a funnel event and runs the base
 * affirmative handling with the flag still set. The secondary action opens the forgot-password
 * dialog.
 */
using System;
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class PlayerLoginDialog : DialogWidget<PlayerCreateAccountDialogParameters>
    {
        [SlotConstrain(typeof(PlayerRegisterAccountContent))] [SerializeField]
        protected SlotContent Content;

        /// <summary>
        /// Reset to false on each initialization, so a flag left true by an earlier successful
        /// login does not block the next one.
        /// </summary>
        protected bool TryingToLogin;

        [SerializeField] protected string CloseTracking = "ACCOUNT_LOGIN_CLOSE_TAPPED";
        [SerializeField] protected string LoginTappedTracking = "ACCOUNT_LOGIN_LOGIN_TAPPED";
        [SerializeField] protected string LoginSucceedTracking = "ACCOUNT_LOGIN_SUCCEED_FROM_UI";

        protected override IPromise InitializeData()
        {
            TryingToLogin = false;
            return base.InitializeData()
                .ThenSequence(
                    () => SpawnContentInLayout(this.Content, new PlayerRegisterAccountContentParameters
                    {
                        OnValidateInput = OnValidateInput,
                        ConstrainPasswordField = false
                    }));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            this.ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = false;
        }

        protected override void OnAffirmative()
        {
            Systems.Get<CoreTrackingSystem>().SendClientFunnel(LoginTappedTracking);
            StartLogin();
        }

        protected override void OnSecondary()
        {
            Systems.Get<AccountSystem>().Helper.OpenForgotPasswordDialog();
        }

        protected override void OnNegative()
        {
            Systems.Get<CoreTrackingSystem>().SendClientFunnel(CloseTracking);
            // Ignored while a login is pending, so the dialog cannot be dismissed this way during
            // the request.
            if (!TryingToLogin)
            {
                SendRegistrationAndCloseNegatively();
            }
        }

        protected override void CloseAction()
        {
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
            // After a successful login TryingToLogin stays true, so a close that follows never
            // sends the registration query.
            if (!TryingToLogin && Model.TryRegisterOnClose)
            {
                EventsManager.SendEvent(new RegistrationQueryEvent(null, null));
            }
        }

        private void OnValidateInput(bool isValid)
        {
            this.ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = isValid;
        }

        private void StartLogin()
        {
            TryingToLogin = true;
            // Disabled before the request starts, so repeated taps cannot issue a second
            // ManualLogin call.
            this.ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = false;
            this.ActionBar.As<DialogActionBar>().SecondaryButton.Interactable = false;

            var email = this.Content.As<PlayerRegisterAccountContent>().Email;
            var password = this.Content.As<PlayerRegisterAccountContent>().Password;
            Systems.Get<AccountSystem>().ManualLogin(email, password)
                .Then(OnLoginSuccess, OnLoginFailed);
        }

        private void OnLoginFailed(Exception ex)
        {
            TryingToLogin = false;
            this.ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = true;
            this.ActionBar.As<DialogActionBar>().SecondaryButton.Interactable = true;
            // Only a GatewayConnectionException opens an error dialog, reported with the
            // PlayerProfileAccountNotFound code; any other failure just enables the buttons again.
            if (ex is GatewayConnectionException)
            {   
                ErrorMessage err = new ErrorMessage();
                err.Code = ErrorCodes.PlayerProfileAccountNotFound;
                
                CommandsUtils.OpenErrorDialog(err);
            }
        }

        private void OnLoginSuccess()
        {
            Systems.Get<CoreTrackingSystem>().SendClientFunnel(LoginSucceedTracking);
            base.OnAffirmative();
        }
    }
}
