/*
 * Asks for an account email, with no password field, and requests a password reset by sending a
 * ResetPasswordEvent. The affirmative button stays disabled until the embedded content reports a
 * valid email. Tapping it only sends the request, and the base affirmative handling waits for a
 * ResetPasswordSucceedEvent. When the dialog removes its listeners, all of them are removed before
 * the base removal runs.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class PlayerForgotPasswordDialog : DialogWidget<PlayerCreateAccountDialogParameters>
    {
        [SlotConstrain(typeof(PlayerRegisterAccountContent))] [SerializeField]
        protected SlotContent Content;

        [SerializeField] protected LocalizationKey MessageKey;

        protected override IPromise InitializeData()
        {
            return base.InitializeData()
                .ThenSequence(
                    () => SpawnContentInLayout(this.Content, new PlayerRegisterAccountContentParameters
                    {
                        OnValidateInput = OnValidateInput,
                        MessageKey = this.MessageKey,
                        UsePasswordField = false
                    }));
        }


        public override void OnInitialized()
        {
            base.OnInitialized();
            this.ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = false;
        }

        protected override void OnAffirmative()
        {
            // Empty unless the last email edit matched the content's email pattern; the button
            // state keeps this call behind valid input.
            var email = this.Content.As<PlayerRegisterAccountContent>().Email;
            EventsManager.SendEvent(new ResetPasswordEvent(email));
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<ResetPasswordSucceedEvent>(OnResetPasswordSucceedEvent);
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        private void OnResetPasswordSucceedEvent(ResetPasswordSucceedEvent eventData)
        {
            base.OnAffirmative();
        }

        private void OnValidateInput(bool isValid)
        {
            this.ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = isValid;
        }
    }
}
