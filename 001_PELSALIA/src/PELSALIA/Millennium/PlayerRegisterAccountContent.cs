/*
 * Provides the email and password inputs used by the account dialogs and validates each field when
 * editing of it ends. It reports overall validity to the owning dialog through
 * Model.OnValidateInput. Email and Password hold a value only after it passes validation and are
 * empty strings otherwise. Each field's title label also serves as its error display, switching
 * between the title text and a localized error. The model decides whether the password field and
 * the message label are spawned and whether the password rules apply.
 */
using System;
using System.Text.RegularExpressions;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class PlayerRegisterAccountContent : Widget<PlayerRegisterAccountContentParameters>
    {
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        protected LabelSlotContent EmailTitle;

        [SlotConstrain(typeof(InputFieldWidget))] [SerializeField]
        protected InputFieldSlotContent EmailInputField;

        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        protected LabelSlotContent PasswordTitle;

        [SlotConstrain(typeof(InputFieldWidget))] [SerializeField]
        protected InputFieldSlotContent PasswordInputField;

        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        protected LabelSlotContent Message;

        /// <summary>
        /// The pattern is not anchored, so Regex.IsMatch passes when a matching address appears
        /// anywhere in the input, and the whole input is then stored as Email.
        /// </summary>
        [SerializeField] protected string EmailRegex = @"\b[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,6}\b";
        [Header("Email Validation")]
        [SerializeField] protected LocalizationKey InvalidEmailKey;

        /// <summary>
        /// The three password patterns are checked in order: 5 to 100 characters, then 5 to 24
        /// characters, then at least one ASCII letter or digit. For example, a 3-character password
        /// shows the minimum-length error, a 30-character one shows the maximum-length error, and
        /// "#####" shows the letter-number error.
        /// </summary>
        [SerializeField]
        protected string Password5CharMinRegex = @"^(?=.*).{5,100}$";

        [SerializeField] protected string Password24CharMaxRegex = @"^(?=.*).{5,24}$";

        [SerializeField] protected string PasswordOnlyLettersAndNumbersRegex = @"^(?=.*[a-zA-Z0-9]).{5,24}$";

        [Header("Password Validation")]
        [SerializeField] protected LocalizationKey InvalidMinCharPasswordKey;
        [SerializeField] protected LocalizationKey InvalidMaxCharPasswordKey;
        [SerializeField] protected LocalizationKey InvalidLetterNumberPasswordKey;

        protected bool IsEmailValid;
        protected bool IsPasswordValid;

        public string Email { get; private set; }
        public string Password { get; private set; }

        protected override IPromise InitializeData()
        {
            Email = String.Empty;
            Password = String.Empty;
            var accountMail = Systems.Get<AccountSystem>().PlayerEmail;
            IsEmailValid = false;
            IsPasswordValid = false;

            EmailInputField.Parameters.OnEndEditAction = OnEndEditEmail;
            PasswordInputField.Parameters.OnEndEditAction = OnEndEditPassword;

            // The model's key takes precedence over the label's own key, and when the account
            // already has an email the text is localized with that email as its argument.
            var messageKey = Model.MessageKey ?? Message.Parameters.LocId;
            if (string.IsNullOrEmpty(accountMail))
            {
                Message.Parameters.LocId = messageKey;
            }
            else
            {
                Message.Parameters.LocalizedText = messageKey.Text(accountMail);
            }

            // The message label is spawned only when the model supplies a key, although its
            // parameters are prepared in every case.
            var messagePromise = Model.MessageKey != null
                ? SpawnContentInLayout(this.Message, Message.Parameters)
                : Promise.Resolved();

            var passwordTitlePromise = Model.UsePasswordField
                ? SpawnContentInLayout(this.PasswordTitle, this.PasswordTitle.Parameters)
                : Promise.Resolved();

            var passwordInputFieldPromise = Model.UsePasswordField
                ? SpawnContentInLayout(this.PasswordInputField, this.PasswordInputField.Parameters)
                : Promise.Resolved();

            return Promise.All(
                SpawnContentInLayout(this.EmailTitle, this.EmailTitle.Parameters),
                SpawnContentInLayout(this.EmailInputField, this.EmailInputField.Parameters),
                passwordTitlePromise,
                passwordInputFieldPromise,
                messagePromise);
        }

        private void OnEndEditPassword(string password)
        {
            // Without a password field the password stays empty and invalid, which AreInputsValid
            // ignores in that mode.
            if (!Model.UsePasswordField)
            {
                return;
            }
            
            // Cleared first, so a failed edit discards a password that was accepted earlier
            // instead of keeping it.
            Password = String.Empty;
            IsPasswordValid = false;

            // Starts as the field's normal title and is replaced by the error text of the first
            // rule that fails.
            var result = PasswordTitle.Parameters.LocId.Text();
            if (Model.ConstrainPasswordField)
            {
                if (Regex.IsMatch(password, Password5CharMinRegex))
                {
                    if (Regex.IsMatch(password, Password24CharMaxRegex))
                    {
                        if (Regex.IsMatch(password, PasswordOnlyLettersAndNumbersRegex))
                        {
                            IsPasswordValid = true;
                            Password = password;
                        }
                        else
                        {
                            result = InvalidLetterNumberPasswordKey.Text();
                        }
                    }
                    else
                    {
                        result = InvalidMaxCharPasswordKey.Text();
                    }
                }
                else
                {
                    result = InvalidMinCharPasswordKey.Text();
                }
            }
            else
            {
                IsPasswordValid = true;
                Password = password;
            }

            this.PasswordTitle.As<LabelWidget>().SetText(result);

            OnInputsChanged();
        }

        private void OnEndEditEmail(string email)
        {
            // Cleared first, so an invalid edit discards an email that was accepted earlier.
            Email = String.Empty;
            IsEmailValid = false;

            var result = EmailTitle.Parameters.LocId.Text();
            if (Regex.IsMatch(email, EmailRegex))
            {
                IsEmailValid = true;
                Email = email;
            }
            else
            {
                result = InvalidEmailKey.Text();
            }

            this.EmailTitle.As<LabelWidget>().SetText(result);
            OnInputsChanged();
        }

        private void OnInputsChanged()
        {
            // Called after every edit so the dialog's button follows the combined state; a null
            // callback is skipped.
            Model.OnValidateInput?.Invoke(AreInputsValid());
        }

        private bool AreInputsValid()
        {
            if (Model.UsePasswordField)
            {
                return IsEmailValid && IsPasswordValid;
            }

            return IsEmailValid;
        }
    }
}
