/*
 * Event types passed through EventsManager for account flows: login, registration, email linking
 * and updates, password resets, GDPR consent and tutorial loading. Most data-carrying events are
 * filled once, either by a constructor or by a Set method that returns the same instance for
 * chaining; marker events carry no data. Some payloads hold a password or an authentication token
 * as string properties.
 */
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class AcceptGDPREvent : GameEvent {
    }

    public class AccountExistsForDeviceIdEvent : GameEvent {
        /// <summary>
        /// Private setter, so the value is fixed at construction.
        /// </summary>
        public bool Exists { get; private set; }

        public AccountExistsForDeviceIdEvent(bool exists) {
            this.Exists = exists;
        }
    }

    /// <summary>
    /// Marker event. AccountSystemHelper disposes the HUD account button when it arrives.
    /// </summary>
    public class EmailConfirmedEvent : GameEvent {
    }

    public class EmailUpdateFailedEvent : GameEvent {
    }

    /// <summary>
    /// AccountSystemHelper reacts by opening the validation dialog, which reads AccountSystem's
    /// email rather than NewPlayerEmail.
    /// </summary>
    public class EmailUpdatedEvent : GameEvent {
        public string NewPlayerEmail { get; private set; }

        public EmailUpdatedEvent(string newPlayerEmail) {
            this.NewPlayerEmail = newPlayerEmail;
        }
    }

    public class LinkEmailFailedEvent : GameEvent {

        public string PlayerEmail { get; private set; }
        public ErrorMessage Error { get; private set; }

        public LinkEmailFailedEvent(string playerEmail, ErrorMessage error) {
            this.PlayerEmail = playerEmail;
            this.Error = error;
        }

    }

    /// <summary>
    /// Filled by Set rather than a constructor, so both properties stay null until Set is called.
    /// The helper opens validation only when PlayerEmail is non-empty.
    /// </summary>
    public class LinkEmailSucceededEvent : GameEvent {
        public string PlayerEmail { get; private set; }
        public string PlayerPassword { get; private set; }

        public LinkEmailSucceededEvent Set(string newEmail, string newPassword) {
            this.PlayerEmail = newEmail;
            PlayerPassword = newPassword;
            return this;
        }
    }

    public class LoadTutorialSceneEvent : GameEvent { }

    /// <summary>
    /// The constructor takes the new id first and the previous id second.
    /// </summary>
    public class LoginOverExistingAccountEvent : GameEvent {
        public long PlayerId { get; private set; }
        public long OldPlayerId { get; private set; }

        public LoginOverExistingAccountEvent(long newPlayerId, long oldPlayerId) {
            this.PlayerId = newPlayerId;
            this.OldPlayerId = oldPlayerId;
        }
    }

    /// <summary>
    /// Same shape as LoginOverExistingAccountEvent: new id first, then old id.
    /// </summary>
    public class PlayerIdChangedEvent : GameEvent {
        public long PlayerId { get; private set; }
        public long OldPlayerId { get; private set; }

        public PlayerIdChangedEvent(long newPlayerId, long oldPlayerId) {
            this.PlayerId = newPlayerId;
            this.OldPlayerId = oldPlayerId;
        }
    }

    public class RegistrationFailedEvent : GameEvent {

        public string PlayerName { get; private set; }
        public string PlayerEmail { get; private set; }
        public ErrorMessage Error { get; private set; }

        public RegistrationFailedEvent(string playerName, string playerEmail, ErrorMessage error) {
            this.PlayerName = playerName;
            this.PlayerEmail = playerEmail;
            this.Error = error;
        }
    }

    public class RegistrationQueryEvent : GameEvent {
        public string PlayerEmail { get; private set; }
        public string PlayerPassword { get; private set; }
        public RegistrationQueryEvent(string playerEmail, string playerPassword) {
            this.PlayerEmail = playerEmail;
            this.PlayerPassword = playerPassword;
        }
    }

    /// <summary>
    /// The constructor order (id, name, email, token) differs from the property order.
    /// </summary>
    public class RegistrationSuccessEvent : GameEvent {
        public string PlayerName { get; private set; }
        public string PlayerEmail { get; private set; }
        public string AuthenticationToken { get; private set; }
        public long PlayerId { get; private set; }

        public RegistrationSuccessEvent(long playerId, string playerName, string playerEmail, string authToken) {
            this.PlayerId = playerId;
            this.PlayerName = playerName;
            this.PlayerEmail = playerEmail;
            this.AuthenticationToken = authToken;
        }
    }

    public class ResendEmailConfirmationEvent : GameEvent {
    }

    public class ResetPasswordEvent : GameEvent {
        public string Email { get; private set; }

        public ResetPasswordEvent(string email) {
            Email = email;
        }
    }

    public class ResetPasswordSucceedEvent : GameEvent {
        /// <summary>
        /// The setter is internal rather than private, so code in the same assembly can change the
        /// email after construction.
        /// </summary>
        public string RequestedEmail { get; internal set; }

        public ResetPasswordSucceedEvent(string requestedEmail) {
            RequestedEmail = requestedEmail;
        }
    }

    /// <summary>
    /// Set returns this, so the event can be created, filled and sent in one expression.
    /// </summary>
    public class ServerChangedAccountPasswordEvent : GameEvent {
        public string NewPassword { get; private set; }

        public ServerChangedAccountPasswordEvent Set(string newPassword) {
            NewPassword = newPassword;

            return this;
        }
    }

    public class ServerLoggedInPlayerEvent : GameEvent {

        public LoginResponse LoginData { get; private set; }

        public ServerLoggedInPlayerEvent Set(LoginResponse loginData) {
            LoginData = loginData;
            return this;
        }
    }

    public class ServerPlayerPrivateUpdateNoticeEmailUpdatedEvent : GameEvent {
        public string NewPlayerEmail { get; private set; }

        public ServerPlayerPrivateUpdateNoticeEmailUpdatedEvent(string newPlayerEmail) {
            this.NewPlayerEmail = newPlayerEmail;
        }
    }

    /// <summary>
    /// Unlike the email notice above, which uses a constructor, this one is filled through Set.
    /// </summary>
    public class ServerPlayerPrivateUpdateNoticeNameUpdatedEvent : GameEvent {
        public string NewPlayerName { get; private set; }

        public ServerPlayerPrivateUpdateNoticeNameUpdatedEvent Set(string newPlayerName) {
            NewPlayerName = newPlayerName;

            return this;
        }
    }

    public class ShowCreateAccountDialogEvent : GameEvent {
        /// <summary>
        /// Fixed at construction. ShowRegisterButton has a public setter so it can be given in an
        /// object initializer, as AccountManagementScreen does.
        /// </summary>
        public bool TryRegisterOnClose { get; private set; }
        public bool ShowRegisterButton { get; set; }
        /// <summary>
        /// ShowRegisterButton stays false unless set, because the helper applies its own true
        /// default only when the event itself is null.
        /// </summary>
        public ShowCreateAccountDialogEvent(bool tryRegisterOnClose) {
            this.TryRegisterOnClose = tryRegisterOnClose;
        }
    }

    public class ShowGDPRDialogEvent : GameEvent {

    }

    /// <summary>
    /// Carries the new email together with the password.
    /// </summary>
    public class UpdateEmailEvent : GameEvent {
        public string NewPlayerEmail { get; private set; }
        public string Password { get; private set; }
        public UpdateEmailEvent(string newPlayerEmail, string password) {
            this.NewPlayerEmail = newPlayerEmail;
            this.Password = password;
        }
    }
}
