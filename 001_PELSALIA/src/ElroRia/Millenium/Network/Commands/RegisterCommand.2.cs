using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium;
using PELSALIA.Millennium;
using Elroria.Core.Tracking;
using System;

namespace ElroRia.Millenium.Network.Commands
{
    /// <summary>
    /// Registers an account for this device and publishes success or failure.
    /// </summary>
    public class RegisterCommand : ClientServerCommand<RegisterRequest, RegisterResponse>
    {
        /// <summary>
        /// Kept so the failure event can report the address that was entered.
        /// </summary>
        private string _email;

        public RegisterCommand(string email = null, string password = null) : base(((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_REGISTER_REQ))
        {
            _email = email;
            var accountSystem = Systems.Get<AccountSystem>();
            var deviceId = accountSystem.GetDeviceUniqueIdentifier();
            // A missing or empty password falls back to the account system's default, so an
            // account can be created without one.
            var passwordRequest = string.IsNullOrEmpty(password) ? accountSystem.GetDefaultPassword() : password;
            Request.DeviceId = deviceId;
            Request.Password = passwordRequest;
            Request.TrackingAccountHash = TrackingInfoHelper.AccountHash();
            Request.TrackingTimezone = TrackingInfoHelper.UtcOffset();
            Request.PlatformId = GetPlatformId();
            Request.Email = _email;
            Request.TrackingDeviceId = TrackingInfoHelper.GetDeviceType();
            // Language and country are optional. If looking them up throws, registration goes on
            // without them and only a warning is logged.
            try
            {
                Request.Language = TrackingInfoHelper.SystemLanguage();
                Request.Country = TrackingInfoHelper.GetCountry();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarningFormat("RegisterCommand: {0}", e);
            }
        }

        /// <summary>
        /// Same mapping as in login. Platforms not listed are reported as the editor.
        /// </summary>
        public ClientPlatformId GetPlatformId()
        {
            switch (TrackingInfoHelper.PlatformType())
            {
                case PlatformType.Android:
                    return ClientPlatformId.MILM_CLIENT_PLATFORMID_ANDROID;
                case PlatformType.Ios:
                    return ClientPlatformId.MILM_CLIENT_PLATFORMID_IOS;
                case PlatformType.Windows:
                    return ClientPlatformId.MILM_CLIENT_PLATFORMID_WINDOWS;
                case PlatformType.MacIntel:
                    return ClientPlatformId.MILM_CLIENT_PLATFORMID_MACOS;
                default:
                    return ClientPlatformId.MILM_CLIENT_PLATFORMID_EDITOR;
            }
        }

        /// <summary>
        /// On error, the dialog opens first, then the failed event is sent, then the exception is
        /// thrown.
        /// </summary>
        public override void ProcessResponse(RegisterResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new RegistrationSuccessEvent(response.PlayerId, response.PlayerName, response.Email, response.AuthenticationToken));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                EventsManager.SendEvent(new RegistrationFailedEvent(response.PlayerName, _email, response.Error));
                throw new CommandException(response.Error, MessageId);
            }
        }

        /// <summary>
        /// Offline reply with only the name set. Id and token keep their protobuf defaults.
        /// </summary>
        public override void ProcessMockResponse()
        {
            var responseMessage = new RegisterResponse { PlayerName = "Testplayer.100001"}; //temporary
            ProcessResponse(responseMessage);
        }

    }
}
