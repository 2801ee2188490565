/*
 * MonoBehaviour that registers itself on AccountSystem during Awake and turns account events into
 * UI. It opens the create-account, forgot-password, GDPR and warning dialogs, and shows validation
 * and password-reset messages. It also spawns a HUD floating button that leads to the account
 * management screen. The button is spawned after login or a building update, once while the email
 * is unconfirmed and the mining rig level reaches the threshold; email confirmation disposes it
 * and clears the flag so it can be spawned again. It also formats the terms and privacy links with
 * the current language prefix.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.PlayerName.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Account;

namespace PELSALIA.Millennium {
    public class AccountSystemHelper : MonoBehaviour {

        [SerializeField]
        AssetReference _playerCreateAccountDialogPrefab = null;
        [SerializeField]
        AssetReference _playerForgotPasswordDialogPrefab = null;
        [SerializeField]
        int _minigRigLevelThreshold = 3;
        [SerializeField]
        LocalizationKey _changePasswordTitleKey = null;
        [SerializeField]
        LocalizationKey _changePasswordDescKey = null;
        [SerializeField]
        protected LocalizationKey AccountValidationTitle = null;
        [SerializeField]
        protected LocalizationKey AccountValidationDesc = null;
        [SerializeField]
        private AssetReference AccountManagementScreenReference;
        [SerializeField]
        AssetReference _warningDialogReference = null;
        [SerializeField]
        WarningDialogParameters _warningDialogParameters = null;
        [SerializeField]
        ScriptableGuid _buttonSlotGuid = null;
        [SerializeField]
        FloatingActionButtonDefaultParameters _buttonParameters = null;
        [SerializeField]
        AssetReference _playeGDPRDialogPrefab = null;
        /// <summary>
        /// Used as a composite format string with the two-letter language prefix as argument 0.
        /// </summary>
        [SerializeField]
        protected string TermsLink = string.Empty;
        [SerializeField]
        protected string PrivacyLink = string.Empty;

        /// <summary>
        /// Guards UpdateFloatingAction so repeated login or building events spawn the button only
        /// once. OnEmailConfirmedEvent resets it.
        /// </summary>
        bool _isAccountButtonCreated = false;

        private void Awake() {
            var accSys = Systems.Get<AccountSystem>();
            // Stores this component on AccountSystem before any listener is added, so that system
            // can reach its public methods.
            accSys.Helper = this;

            this.Listeners()
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                .Add<ShowCreateAccountDialogEvent>(OnShowCreateAccountDialogEvent)
                .Add<LinkEmailSucceededEvent>(OnLinkEmailSucceededEvent)
                .Add<EmailUpdatedEvent>(OnEmailUpdatedEvent)
                .Add<EmailConfirmedEvent>(OnEmailConfirmedEvent)
                .Add<ResetPasswordSucceedEvent>(OnResetPasswordSucceedEvent)
                .Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent)
                .Add<ShowGDPRDialogEvent>(OnShowGDPRDialogEvent);
        }

        public string GetUrlLinkByType(UrlLinkType linkType) {
            // Keeps the first two characters of the current language, so "en-US" gives "en". A
            // language string shorter than two characters makes Substring throw.
            var locale = Systems.Get<LocalizationSystem>().CurrentLanguage.Substring(0, 2);

            switch (linkType) {
                case UrlLinkType.TermsAndCondition:
                    return string.Format(this.TermsLink, locale);
                case UrlLinkType.Privacy:
                    return string.Format(this.PrivacyLink, locale);
            }
            // Any other link type yields null.
            return null;
        }

        private void OnShowGDPRDialogEvent(ShowGDPRDialogEvent showGdprDialogEvent) {
            EventsManager.SendEvent(new OpenDialog().Set(_playeGDPRDialogPrefab.AssetName));
        }

        private void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent buildingsUpdatedEvent) {
            UpdateFloatingAction();
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData) {
            UpdateFloatingAction();
        }

        /// <summary>
        /// Reads the current rig level on every check. With threshold 3, level 3 passes and level 2
        /// does not.
        /// </summary>
        bool ShouldShowButtonByMiningRig =>
            Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetMiningRigLevel() >= _minigRigLevelThreshold;


        private void UpdateFloatingAction() {
            // Needs all three: not yet spawned, email unconfirmed, and rig level high enough. The
            // flag is set before sending, so the button is requested once.
            if(!_isAccountButtonCreated && !Systems.Get<AccountSystem>().IsEmailConfirmed && ShouldShowButtonByMiningRig) {
                _isAccountButtonCreated = true;
                // The floating button opens the account management screen.
                _buttonParameters.Action = OpenAccountManagementScreen;
                EventsManager.SendEvent(new SpawnHudFloatingActionWidgetEvent().Set(_buttonSlotGuid.Guid, _buttonParameters));
            }
        }

        private void OnEmailConfirmedEvent(EmailConfirmedEvent eventData) {
            // Clearing the flag lets a later login or building update spawn the button again while
            // the email is unconfirmed.
            _isAccountButtonCreated = false;
            EventsManager.SendEvent(new DisposeHudFloatingActionWidgetEvent().Set(_buttonSlotGuid.Guid));
        }

        private void OnShowCreateAccountDialogEvent(ShowCreateAccountDialogEvent eventData) {
            // These defaults apply only when the event is null: try registering on close when the
            // player has no name, and show the register button.
            var tryRegisterOnClose = string.IsNullOrEmpty(Systems.Get<AccountSystem>().PlayerName);
            var showRegisterButton = true;

            if(eventData != null) {
                tryRegisterOnClose = eventData.TryRegisterOnClose;
                showRegisterButton = eventData.ShowRegisterButton;
            }

            var playerDialogParameters = new PlayerCreateAccountDialogParameters {
                TryRegisterOnClose = tryRegisterOnClose,
                ShowRegisterButton = showRegisterButton
            };

            EventsManager.SendEvent(new OpenDialog().Set(_playerCreateAccountDialogPrefab.AssetName, playerDialogParameters));
        }

        private void OnLinkEmailSucceededEvent(LinkEmailSucceededEvent eventData) {
            // The validation dialog opens only when the linked email is non-empty.
            if(!string.IsNullOrEmpty(eventData.PlayerEmail)) {
                OpenAccountValidationDialog();
            }
        }

        private void OnEmailUpdatedEvent(EmailUpdatedEvent eventData) {
            OpenAccountValidationDialog();
        }       

        private void OnResetPasswordSucceedEvent(ResetPasswordSucceedEvent eventData) {
            OpenForgotPasswordDialog(eventData.RequestedEmail);
        }

        void OpenForgotPasswordDialog(string email) {
            var title = _changePasswordTitleKey.Text();
            // A null or empty email falls back to a fixed English message instead of the localized
            // description.
            var message = string.IsNullOrEmpty(email) ? "Please provide a valid e-mail" : _changePasswordDescKey.Text(email);
            var genericDialogParams = new GenericDialogParameters(title, message);
            genericDialogParams.SetButtonConfig(GenericDialogButtonConfig.Ok);
            EventsManager.SendEvent(new OpenGenericDialog(genericDialogParams));
        }

        private void OpenAccountValidationDialog() {
            // The localized description is used as a format string with AccountSystem's stored
            // email as argument 0, not the email carried by the event.
            string validationMessage = string.Format(AccountValidationDesc.Text(), Systems.Get<AccountSystem>().PlayerEmail);

            var genericDialogParams = new GenericDialogParameters(AccountValidationTitle.Text(), validationMessage);
            genericDialogParams.SetButtonConfig(GenericDialogButtonConfig.Ok);
            // Only the first button has an action, an empty lambda; the other two are null.
            genericDialogParams.SetButtonActions(() => { }, null, null);

            EventsManager.SendEvent(new OpenGenericDialog(genericDialogParams));
        }

        /// <summary>
        /// This public overload opens the forgot-password dialog prefab, while the private overload
        /// shows the reset result message.
        /// </summary>
        public void OpenForgotPasswordDialog() {
            EventsManager.SendEvent(new OpenDialog().Set(_playerForgotPasswordDialogPrefab.AssetName));
        }

        private void OpenAccountManagementScreen() {
            EventsManager.SendEvent(new OpenScreen().Set(AccountManagementScreenReference.AssetName));
        }

        public void ShowLoginWarning(System.Action affirmative, System.Action negative) {
            // The serialized parameters are reused, so each call replaces the previous actions.
            _warningDialogParameters.SetButtonActions(affirmative, negative);
            EventsManager.SendEvent(new OpenDialog().Set(_warningDialogReference.AssetName, _warningDialogParameters));
        }
    }
}
