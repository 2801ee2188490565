/*
 * Keeps the player's account identity (id, name, email and session token) in the shared ISave
 * store and drives login, registration, email linking and logout through ISendCommand commands and
 * promises. AwakeSystem must run first: it caches the command sender and save system and
 * subscribes the handlers that copy server responses into the stored fields and flush them with
 * SaveToPersistentLocation. Authenticate resumes a stored session, and ManualLogin and
 * RegisterUser start new ones. DisconnectAccount and the server logout notice both go through
 * Reconnect. Debug builds also register console cheats for switching, ageing and confirming
 * accounts.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Scripts.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Network.Commands;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace PELSALIA.Millennium
{
    // ReSharper disable once InconsistentNaming
    public class AccountSystem : MonoBehaviour, ISystem
    {
        public const string DEVELOPMENT_PASSWORD = "password1";

        /// <summary>
        /// Previous id, recorded by the PlayerId setter whenever the id changes; ManualLogin
        /// reports it alongside the current id in LoginOverExistingAccountEvent.
        /// </summary>
        protected long OldPlayerId;
        
        /// <summary>
        /// Id used by the login cheat; 0 means no player has been selected.
        /// </summary>
        public static long LastSelectedPlayerId = 0;

        public long BaseId { get; set; }

        /// <summary>
        /// Read from ISave on every access rather than cached. The local starts at 0, which is
        /// returned when nothing is stored. Needs AwakeSystem to have set _save.
        /// </summary>
        public long PlayerId
        {
            get
            {
                long id = 0;
                _save.Load("PlayerId", ref id);
                return id;
            }
            // Saves and raises PlayerIdChangedEvent(new, old) only when the value differs. For
            // example, going from 5 to 9 records OldPlayerId 5, saves 9 and sends
            // PlayerIdChangedEvent(9, 5); setting the same value does nothing.
            private set
            {
                long current = PlayerId;
                if (current != value)
                {
                    OldPlayerId = current;
                    _save.Save("PlayerId", value);
                    EventsManager.SendEvent(new PlayerIdChangedEvent(value, current));
                }
            }
        }
        /// <summary>
        /// An empty name means this device has no account: Authenticate, ManualLogin,
        /// OnRegistrationQueryEvent and RegisterUser all branch on it.
        /// </summary>
        public string PlayerName
        {
            get
            {
                string name = string.Empty;
                _save.Load("PlayerName", ref name);
                return name;
            }
            private set { _save.Save("PlayerName", value); }
        }

        public string PlayerEmail
        {
            get
            {
                string email = string.Empty;
                // The save keys are literal strings; after a rename, values stored under the old
                // key are no longer found.
                _save.Load("PLAYER_EMAIL_SAVE_KEY", ref email);
                return email;
            }
            private set { _save.Save("PLAYER_EMAIL_SAVE_KEY", value); }
        }

        public string SessionAuthToken
        {
            get
            {
                string token = string.Empty;
                _save.Load("SessionAuthToken", ref token);
                return token;
            }
            private set { _save.Save("SessionAuthToken", value); }
        }
        // not saved, but received from server
        public bool IsEmailConfirmed { get; private set; }
        public AccountSystemHelper Helper { get; set; }

        private ISendCommand _commandsSender;
        private ISave _save;

        public void AwakeSystem()
        {
            _commandsSender = Systems.Get<ISendCommand>();
            _save = Systems.Get<ISave>();

            this.Listeners()
                .Add<EmailUpdatedEvent>(OnEmailUpdatedEvent)
                .Add<ServerPlayerPrivateUpdateNoticeEmailUpdatedEvent>(OnServerPlayerPrivateUpdateNoticeEmailUpdatedEvent)
                .Add<ServerPlayerPrivateUpdateNoticeNameUpdatedEvent>(OnServerPlayerPrivateUpdateNoticeNameUpdatedEvent)
                .Add<EmailConfirmedEvent>(OnEmailConfirmedEvent)
                .Add<ServerUpdatedPlayerSaveEvent>(OnServerUpdatedPlayerSaveEvent)
                .Add<RegistrationQueryEvent>(OnRegistrationQueryEvent)
                .Add<LinkEmailSucceededEvent>(OnLinkEmailSucceededEvent)
                .Add<RegistrationSuccessEvent>(OnRegistrationSuccessEvent)
                .Add<ServerChangedAccountPasswordEvent>(OnServerChangedAccountPasswordEvent)
                .Add<ResendEmailConfirmationEvent>(OnResendEmailConfirmationEvent)
                .Add<ServerLoggedInPlayerEvent>(OnServerLoggedInPlayerEvent)
                .Add<ServerLogoutUpdateNoticeEvent>(OnServerLogoutUpdateNoticeEvent)
                .Add<AcceptGDPREvent>(OnAcceptGDPREvent);

            AddCheats();
        }

        public void PostAwakeSystem()
        {
        }

        /// <summary>
        /// With several Conditional attributes the call is kept if any one of the symbols is
        /// defined; in other builds the AddCheats call in AwakeSystem is removed entirely.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        [System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
        [System.Diagnostics.Conditional("DEBUG")]
        [System.Diagnostics.Conditional("FORCE_DEBUG_TOOLS")]
        private void AddCheats()
        {
            CommandHandlers.RegisterCommandHandler<string, string>(CheatChangeAccount
                , "Account-Change", "Changes the Login Credentials");

            CommandHandlers.RegisterCommandHandler(LoginToPlayerInfo
                , "Account-LogIntoLastPlayerSelected", "Will login into the last player info selected");

            CommandHandlers.RegisterCommandHandler(CheatConfirmEmail
                , "Account-ConfirmEmail", "Confirms Email");

            CommandHandlers.RegisterCommandHandler<int>(AgeAccount, "Account-AgeAccount", "Age account with seconds");
        }

        private static void AgeAccount(int seconds)
        {
            Systems.Get<ISendCommand>().SendCommand(new AgeAccountCheatCommand(seconds));
        }

        private static void LoginToPlayerInfo()
        {
            // The cheat logs in with the development password, so it only works for an account
            // that uses that password.
            if(LastSelectedPlayerId != 0)
            {
                CheatChangeAccount(LastSelectedPlayerId.ToString(), DEVELOPMENT_PASSWORD);
            }
            else
            {
                Debugger.LogError("Cannot login because players list is empty!");
            }

        }

        private static void CheatChangeAccount(string playerId, string password)
        {
            long numericPlayerId;
            // If parsing fails, numericPlayerId stays 0 and the login is still sent with that id.
            // On success Reconnect logs out and raises ConnectionLostEvent; failures go to the
            // Unity error log.
            long.TryParse(playerId, out numericPlayerId);
            Systems.Get<ISendCommand>().SendCommand(new LoginCommand(numericPlayerId, null, password))
                .Then(() => Systems.Get<AccountSystem>().Reconnect(), Debug.LogError);
        }

        private static void CheatConfirmEmail()
        {
            // Only sent when an email is stored, since otherwise there is no email to confirm.
            if (!string.IsNullOrEmpty(Systems.Get<AccountSystem>().PlayerEmail))
            {
                Systems.Get<ISendCommand>().SendCommand(new ConfirmEmailCheatCommand());
            }
        }
        public string GetDeviceUniqueIdentifier()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        /// <summary>
        /// Built from the device id with dashes removed and cut to at most 20 characters: a
        /// 36-character id with four dashes becomes 32 characters, of which the first 20 are kept;
        /// a shorter result is kept whole.
        /// </summary>
        public string GetDefaultPassword()
        {
            string deviceId = SystemInfo.deviceUniqueIdentifier;
            string passwordCandidate = deviceId.Replace("-", string.Empty);
            int length = passwordCandidate.Length > 20 ? 20 : passwordCandidate.Length;
            return passwordCandidate.Substring(0, length);
        }
        // not safe
        public bool IsDefaultPassword(string password)
        {
            // The comparison is ordinal and ignores case, so a password that differs from the
            // default only in letter case still counts as the default.
            return
                string.Compare(password, GetDefaultPassword(),
                    StringComparison.OrdinalIgnoreCase) == 0;
        }

        public void Authenticate()
        {
            // With no stored name there is no account to resume, so the create-account dialog
            // opens with its register button hidden.
            if (string.IsNullOrEmpty(PlayerName))
            {
                Debugger.Log("PlayerName is empty do not try login");
                EventsManager.SendEvent(new ShowCreateAccountDialogEvent(true) { ShowRegisterButton = false });
            }
            else
            {
                // Uses the stored email and session token with no password, and passes
                // OnAutomaticLoginFailed inside the LoginCommand as its error handler.
                LoginFlow(PlayerEmail, null, SessionAuthToken, OnAutomaticLoginFailed);
            }
        }

        public IPromise ManualLogin(string email, string password)
        {
            var networkSystem = Systems.Get<MillenniumNetworkSystem>();
            // A stored name means another account is active, so the user must confirm through the
            // login warning before it is replaced.
            var isLoggedWithAnotherUser = !string.IsNullOrEmpty(PlayerName);
            if (isLoggedWithAnotherUser)
            {
                // A cancel or a failed network login reaches the error handler with true, which
                // logs back into the stored account. The login-over event is sent after the
                // network login and reads PlayerId and OldPlayerId at that moment.
                return ShowLoginWarning()
                    .Then(() => networkSystem.OnUserRequestedLogin(email, password))
                    .Then(() => EventsManager.SendEvent(new LoginOverExistingAccountEvent(PlayerId, OldPlayerId)))
                    .Then(Reconnect, ex => OnTryLoginToAccountException(ex, networkSystem, true));
            }

            // With no account stored, a successful network login is followed by LoginFlow with the
            // given email and password; on failure the network is reinitialised without logging
            // back in.
            return networkSystem.OnUserRequestedLogin(email, password)
                .Then(() => LoginFlow(email, password, null), ex => OnTryLoginToAccountException(ex, networkSystem, false));
        }

        private void OnTryLoginToAccountException(Exception ex, CoreNetworkSystem network, bool shouldLoginToPreviousExistingAccount)
        {
            Debugger.LogError($"Error trying login to account. {ex.Message}.\n{ex.StackTrace}");
            // The network is always reinitialised. Only when a previous account existed is a login
            // with its stored id, email and session token sent, once the initialisation resolves.
            var initFlow = network.Initialize();
            if (shouldLoginToPreviousExistingAccount)
            {
                initFlow.Then(() => _commandsSender.SendCommand(new LoginCommand(PlayerId, PlayerEmail, null, SessionAuthToken)));
            }
        }

        private IPromise ShowLoginWarning()
        {
            // Turns the Helper dialog callbacks into a promise: confirming resolves it, and
            // cancelling rejects it with a "User canceled" exception. Helper must be set before
            // ManualLogin reaches this.
            var result = new Promise();
            Action loginOverExisting = result.Resolve;
            Action cancelLogin = () =>
            {
                result.Reject(new Exception("User canceled"));
            };

            Helper.ShowLoginWarning(loginOverExisting, cancelLogin);
            return result;
        }

        public void DisconnectAccount()
        {
            // The fields are cleared before the flush so the persisted copy is empty too. Setting
            // PlayerId to 0 raises PlayerIdChangedEvent if an id was stored, and Reconnect runs
            // last.
            SessionAuthToken = string.Empty;
            PlayerEmail = string.Empty;
            PlayerName = string.Empty;
            PlayerId = 0;
            Systems.Get<MillenniumNetworkSystem>().RemoveGatewaySavedData();
            _save.SaveToPersistentLocation();
            Reconnect();
        }

        #region Event Handlers

        private void OnEmailConfirmedEvent(EmailConfirmedEvent eventData)
        {
            Debugger.Log($"Handling {nameof(EmailConfirmedEvent)}");
            IsEmailConfirmed = true;
        }

        private void OnEmailUpdatedEvent(EmailUpdatedEvent eventData)
        {
            Debugger.Log(string.Format("Email updated. Old: {0}, New: {1}", PlayerEmail, eventData.NewPlayerEmail));
            UpdateCredentials(eventData.NewPlayerEmail);
        }

        private void OnServerPlayerPrivateUpdateNoticeNameUpdatedEvent(ServerPlayerPrivateUpdateNoticeNameUpdatedEvent eventData)
        {
            Debugger.Log(string.Format("Player name updated. Old:{0}, New:{1}", PlayerName, eventData.NewPlayerName));
            PlayerName = eventData.NewPlayerName;
        }

        private void OnServerPlayerPrivateUpdateNoticeEmailUpdatedEvent(ServerPlayerPrivateUpdateNoticeEmailUpdatedEvent eventData)
        {
            UpdateCredentials(eventData.NewPlayerEmail);
        }

        private void OnRegistrationQueryEvent(RegistrationQueryEvent eventData)
        {
			Debugger.Log($"Handling {nameof(RegistrationQueryEvent)}");
            // Three cases: with no account the user is registered and the tutorial scene loads
            // afterwards; an account without an email links the given one; otherwise the email is
            // updated.
            if (string.IsNullOrEmpty(PlayerName))
            {
                Systems.Get<AccountSystem>().RegisterUser(eventData.PlayerEmail, eventData.PlayerPassword).Then(() => 
                {
                    EventsManager.SendEvent<LoadTutorialSceneEvent>(null);
                });
            }
            else if (string.IsNullOrEmpty(PlayerEmail))
            {
                _commandsSender.SendCommand(new LinkEmailCommand(eventData.PlayerEmail, eventData.PlayerPassword));
            }
            else
            {
                _commandsSender.SendCommand(new UpdateEmailCommand(eventData.PlayerEmail, eventData.PlayerPassword));
            }
        }

        private void OnLinkEmailSucceededEvent(LinkEmailSucceededEvent eventData)
        {
            Debugger.Log(string.Format("LTHLink succeeded. New Email:{0}", eventData.PlayerEmail));
            UpdateCredentials(eventData.PlayerEmail);
        }

        private void OnRegistrationSuccessEvent(RegistrationSuccessEvent eventData)
        {
            Debugger.Log($"Handling {nameof(RegistrationSuccessEvent)}");
            string authToken = eventData.AuthenticationToken;
            // An empty token in the response keeps the stored one. PlayerId is set after
            // PlayerName, and UpdateCredentials then flushes everything to persistent storage.
            SessionAuthToken = string.IsNullOrEmpty(authToken) ? SessionAuthToken : authToken;
            PlayerName = eventData.PlayerName;
            PlayerId = eventData.PlayerId;
            UpdateCredentials(eventData.PlayerEmail);
        }

        private void OnServerUpdatedPlayerSaveEvent(ServerUpdatedPlayerSaveEvent eventData)
        {
            PlayerName = eventData.CurrentPlayer.Name;
            PlayerId = eventData.CurrentPlayer.Id;
            _save.SaveToPersistentLocation();
        }

        private void OnServerChangedAccountPasswordEvent(ServerChangedAccountPasswordEvent eventData)
        {
            Debugger.LogDebugOnly(DebuggingLogGroups.DATA_LOAD, "Server changed account password");
        }

        private void OnServerLoggedInPlayerEvent(ServerLoggedInPlayerEvent eventData)
        {
            LoginResponse loginData = eventData.LoginData;

            // A response without a token keeps the current session token.
            if (!string.IsNullOrEmpty(loginData.AuthenticationToken))
            {
                SessionAuthToken = loginData.AuthenticationToken;
            }

            Debugger.Log($"Logged in to: {loginData.Player.Id}");
            // Only the first entry of PlayerBaseId is kept.
            BaseId = loginData.PlayerBaseId[0];
            PlayerName = loginData.Player.Name;
            PlayerId = loginData.Player.Id;
            PlayerEmail = loginData.Email;
            IsEmailConfirmed = loginData.IsEmailConfirmed;

            // All fields above are written before this single flush.
            _save.SaveToPersistentLocation();

            var notifications = Systems.Get<NotificationSystem>();
            // Uses Unity's object test, which is false for a missing or destroyed
            // NotificationSystem.
            if(notifications)
            {
                // Tags the registration with the game language in lower case, e.g. "EN" becomes
                // "en".
                string[] localTag = new[] { TrackingInfoHelper.GameLanguage().ToLowerInvariant() };
                notifications.RegisterForPushNotifications(loginData.Player.Id.ToString(), localTag);
            }
            else
            {
                Debugger.LogWarning("Didn't found a notification system");
            }
        }

        private void OnResendEmailConfirmationEvent(ResendEmailConfirmationEvent eventData)
        {
            // IsEmailConfirmed is not persisted and starts false, so before a login response or
            // EmailConfirmedEvent sets it, the resend is always sent.
            if (IsEmailConfirmed)
            {
                Debugger.LogWarning("Can't send a resent of email confirmation if it is already confirmed");
            }
            else
            {
                _commandsSender.SendCommand(new ResendConfirmEmailCommand());
            }
        }

        private void OnServerLogoutUpdateNoticeEvent(ServerLogoutUpdateNoticeEvent eventData)
        {
            Reconnect();
        }

        #endregion

        private void OnAutomaticLoginFailed()
        {
            // Unlike DisconnectAccount, PlayerId is left as it is; unlike Authenticate, the dialog
            // is raised without hiding the register button.
            SessionAuthToken = String.Empty;
            PlayerName = String.Empty;
            PlayerEmail = string.Empty;
            _save.SaveToPersistentLocation();
            EventsManager.SendEvent(new ShowCreateAccountDialogEvent(true));
        }
        private IPromise LoginFlow(string email, string token, string authToken, Action errorHandler = null) 
        {
            // LoginSuccessEvent follows only after the login command resolves. The second argument
            // carries the password on manual login and is null on automatic login.
            return _commandsSender.SendCommand(new LoginCommand(PlayerId, email, token, authToken, errorHandler))
                .Then(() => EventsManager.SendEvent<LoginSuccessEvent>(null));
        }
        private void UpdateCredentials(string email)
        {
            // A null or empty email keeps the stored one, but the save is flushed either way.
            if (!string.IsNullOrEmpty(email))
            {
                PlayerEmail = email;
            }
            _save.SaveToPersistentLocation();
        }

        private void Reconnect()
        {
            // Logout is sent first and then ConnectionLostEvent is raised; no new login is started
            // here.
            _commandsSender.SendCommand(new LogoutCommand());
            EventsManager.SendEvent<ConnectionLostEvent>(null);
        }

        public IPromise RegisterUser(string email = null, string password = null)
        {
            // Only a device with no stored name registers. The server is first asked about an
            // account for this device id, and RegisterCommand is sent only if that resolves.
            // Otherwise an already resolved promise is returned, so the caller's Then still runs.
            if (string.IsNullOrEmpty(PlayerName))
            {
                return _commandsSender.SendCommand(new AccountExistsForDeviceIdCommand(GetDeviceUniqueIdentifier()))
                    .Then(() => _commandsSender.SendCommand(new RegisterCommand(email, password)));
            }
            else
            {
                return Promise.Resolved();
            }
        }

        private void OnAcceptGDPREvent(AcceptGDPREvent eventData)
        {
            // Consent is only forwarded to the server; nothing is stored locally.
            _commandsSender.SendCommand(new AcceptDataConsentCommand());
        }
    }
}
