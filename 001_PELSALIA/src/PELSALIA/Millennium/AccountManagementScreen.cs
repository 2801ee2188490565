/*
 * Account management screen that shows the account name and email in a grid, with change-password
 * and disconnect buttons, but only when an email is linked and confirmed; otherwise a
 * not-logged-in label appears instead. InitializeData wires the button actions and AutoSpawn flags
 * before base initialization runs. OnInitialized then prompts the player: a create-account dialog
 * when no email is linked, or a confirmation-pending dialog when the email is unconfirmed. Every
 * button action is turned into an event sent through EventsManager rather than handled here.
 */
using UnityEngine;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class AccountManagementScreen : ScreenWidget<ScreenParameters> {
        [SerializeField, SlotConstrain(typeof(EntryGrid))]
        protected EntryGridSlotContent AccountInfoGrid = null;

        [SerializeField]
        protected DefaultButtonSlotContentBehaviour ChangeEmailButton = default;

        [SerializeField]
        protected DefaultButtonSlotContentBehaviour ChangePasswordButton = default;

        [SerializeField]
        protected DefaultButtonSlotContentBehaviour DisconnectButton = default;

        [SerializeField]
        private LabelSlotContentBehaviour _playerIsNotLoggedInLabel = default;

        [SerializeField]
        protected AssetReference ChangeEmailDialog = default;

        [SerializeField]
        protected LocalizationKey GenericYourEmailKey = default;

        [SerializeField]
        protected LocalizationKey GenericAccountNameKey = default;

        [SerializeField]
        protected TextStyleConfig InfoTextConfig = default;

        AccountSystem _accountSystem;

        [SerializeField]
        private LocalizationKey AccountvalidationPendingDesc = null;

        [SerializeField]
        protected AssetReference PlayerRegisterAccountDialog;

        [SerializeField]
        protected GenericDialogParameters ConfirmationPendingDialogParameters;

        [SerializeField]
        protected GenericDialogParameters DisconnectAccountConfirmationParameters;

        protected override IPromise InitializeData() {
            // Must be set first: CanShowAccountInfo, and later OnInitialized, read this field.
            _accountSystem = Systems.Get<AccountSystem>();

            // Evaluated once, so the AutoSpawn flags below reflect account state at initialization
            // time.
            var canShowData = CanShowAccountInfo();
            DisconnectButton.SlotParameters.Action = ShowDisconnectAccountConfirmation;
            ChangePasswordButton.SlotParameters.Action = ShowChangePasswordDialog;
            ChangeEmailButton.SlotParameters.Action = ShowChangeEmailDialog;
            // The change-email button is not spawned by this screen in any account state, although
            // its action is assigned above.
            ChangeEmailButton.AutoSpawn = false;
            // Exactly one group spawns: the disconnect and password buttons when data can be
            // shown, or the not-logged-in label otherwise.
            DisconnectButton.AutoSpawn = canShowData;
            ChangePasswordButton.AutoSpawn = canShowData;
            _playerIsNotLoggedInLabel.AutoSpawn = !canShowData;

            // The grid is filled only when data can be shown; otherwise an already resolved
            // promise is passed, so the chain keeps the same shape.
            return base.InitializeData()
                .ThenAll(
                    canShowData ? SpawnEntryGridContents() : Promise.Resolved()
                );
        }

        void OnRegisterAgain() {
            // Reopens the register dialog with TryRegisterOnClose off. It is wired as the third
            // button of the confirmation-pending dialog.
            var dialogParameters = new PlayerCreateAccountDialogParameters { TryRegisterOnClose = false };
            EventsManager.SendEvent(new OpenDialog().Set(PlayerRegisterAccountDialog.AssetName, dialogParameters));
        }

        void OnResendConfirmation() {
            EventsManager.SendEvent<ResendEmailConfirmationEvent>();
        }

        public override void OnInitialized() {
            base.OnInitialized();

            // Runs after InitializeData, so _accountSystem is set. With no email, the
            // create-account dialog opens with TryRegisterOnClose false and the register button
            // shown. With an unconfirmed email, the pending dialog opens. A confirmed email opens
            // nothing.
            if(!HasLinkedEmail()) {
                EventsManager.SendEvent(new ShowCreateAccountDialogEvent(false) { ShowRegisterButton = true });
            } else if(!_accountSystem.IsEmailConfirmed) {
                // The localized pending description receives the player's email as its argument.
                ConfirmationPendingDialogParameters.Message = AccountvalidationPendingDesc.Text(_accountSystem.PlayerEmail);
                // First slot resends the confirmation, second is null, third reopens registration.
                ConfirmationPendingDialogParameters.SetButtonActions(OnResendConfirmation, null, OnRegisterAgain);
                EventsManager.SendEvent(new OpenGenericDialog(ConfirmationPendingDialogParameters));
            }

        }


       
        /// <summary>
        /// False when the system is missing or the email is null or empty.
        /// </summary>
        bool HasLinkedEmail() => _accountSystem != null && !string.IsNullOrEmpty(_accountSystem.PlayerEmail);

        bool CanShowAccountInfo() {
            // All three conditions must hold. For example, a linked but unconfirmed email yields
            // false and hides the account data.
            return _accountSystem != null && HasLinkedEmail() && _accountSystem.IsEmailConfirmed;
        }

        IPromise SpawnEntryGridContents() {
            // Entries form two label pairs, each a localized caption followed by the raw value:
            // name first, then email.
            var accountSystem = Systems.Get<AccountSystem>();

            this.AccountInfoGrid.Parameters.EntriesParameters = new List<object>() {
                new LabelParameters {
                    LocId = GenericAccountNameKey,
                    TextStyle = InfoTextConfig
                },

                new LabelParameters {
                    LocalizedText = accountSystem.PlayerName,
                    TextStyle = InfoTextConfig
                },

                new LabelParameters {
                    LocId = GenericYourEmailKey,
                    TextStyle = InfoTextConfig
                },

                new LabelParameters {
                    LocalizedText = accountSystem.PlayerEmail,
                    TextStyle = InfoTextConfig
                }
            };

            // Spawning is deferred into a sequence step that lays out the grid with the parameters
            // just assigned.
            return Promise.Sequence(
                () => SpawnContentInLayout(this.AccountInfoGrid, this.AccountInfoGrid.Parameters)
            );
        }

        private void ShowChangeEmailDialog() {
            EventsManager.SendEvent(new OpenDialog().Set(ChangeEmailDialog.AssetName));
        }

        void ShowChangePasswordDialog() {
            var accountSystem = Systems.Get<AccountSystem>();
            // Requests a password reset for the stored email. AccountSystemHelper shows the result
            // dialog when ResetPasswordSucceedEvent arrives.
            EventsManager.SendEvent(new ResetPasswordEvent(accountSystem.PlayerEmail));
        }

        void ShowDisconnectAccountConfirmation() {
            // Confirm calls AccountSystem.DisconnectAccount, the second action is an empty lambda,
            // and the third is null. The serialized parameters object is rewired on each press.
            DisconnectAccountConfirmationParameters.SetButtonActions(Systems.Get<AccountSystem>().DisconnectAccount, () => { }, null);
            EventsManager.SendEvent(new OpenGenericDialog(DisconnectAccountConfirmationParameters));
        }
    }
}
