using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.UI.Events.Dialog;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium;
using PELSALIA.Millennium;
using Elroria.Core.Tracking;
using ElroRia.Millennium.Stats;
using System;

namespace ElroRia.Millenium.Network.Commands
{
    /// <summary>
    /// Builds a login request in one of three modes and turns the server reply into player,
    /// alliance and region events. The start and end of login are reported as flow steps for
    /// tracking.
    /// </summary>
    public class LoginCommand : ClientServerCommand<LoginRequest, LoginResponse>
    {
        /// <summary>
        /// Optional handler for a failed login. When it is set, the error dialog is opened through
        /// an event that carries it, instead of through the default dialog.
        /// </summary>
        private Action OnError { get; set; }
        /// <param name="email">sent when the player provides his/her email manually and wants to log in using it</param>
        /// <param name="password">sent when the player provides his emaila nd password manually, needs the sessionAuthToken otherwise</param>
        /// <param name="sessionAuthToken">sent when the player presses the log in button on a Success, Logout or MainMenu scenes, does not need a password</param>
        /// <param name="playerId">needed when logging in without an email</param>
        public LoginCommand(long playerId, string email = null, string password = null, string sessionAuthToken = null, Action onErrorCallback = null) : base(((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_LOGIN_REQ))
        {
            var accountSystem = Systems.Get<AccountSystem>();
            OnError = onErrorCallback;
            // The mode depends on which arguments are non-empty. With no password and no token,
            // only the device identifier is sent. With a token, the player id and token are sent.
            // With a password, the email is used if given, otherwise the player id.
            if (string.IsNullOrEmpty(password)) 
                if (string.IsNullOrEmpty(sessionAuthToken))
                    Request.DeviceId = accountSystem.GetDeviceUniqueIdentifier();
                else
                {
                    // In token login the player id goes with the token and no password is sent.
                    Request.PlayerId = playerId;
                    Request.AuthenticationToken = sessionAuthToken;
                }
            // player provided his password manually
            else if (string.IsNullOrEmpty(email))
            {
                // In password login without an email, the player id identifies the account.
                Request.PlayerId = playerId;
                Request.Password = password;
            }
            else // player provided his password manually
            {
                Request.Email = email;
                Request.Password = password;
            }
            // These tracking fields are set in every mode, after the credentials.
            Request.PlatformId = GetPlatformId();
            Request.TrackingAccountHash = TrackingInfoHelper.AccountHash();
            Request.TrackingDeviceId = GetClientType();
            Request.SessionId = TrackingInfoHelper.GetRandomSessionId();

            // Send the event to process a "Start Login Flow" track on Data Service
            EventsManager.SendEvent(new GameFlowStepEvent("LOGIN_START"));
        }

        /// <summary>
        /// Maps the tracking platform to the server's platform id. Any platform not listed here is
        /// reported as the editor.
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

        public ClientType GetClientType()
        {
            var deviceType = TrackingInfoHelper.GetDeviceType();
            return deviceType;
        }

        /// <summary>
        /// On success, events go out in a fixed order: player, alliance membership, alliance
        /// details, region, then the end flow step. On error, the dialog and the error flow step
        /// are sent before the exception, so listeners see them even though the caller gets a
        /// throw.
        /// </summary>
        public override void ProcessResponse(LoginResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerLoggedInPlayerEvent().Set(response));

                // Membership needs both the alliance data block and its alliance. If either is
                // missing, no alliance detail events are sent below.
                bool playerIsInAlliance = response.AllianceData != null && response.AllianceData.Alliance != null;
                // A rank id of zero or less counts as no rank and is sent as 0.
                bool allianceHasRankData = playerIsInAlliance && response.AllianceData.AllianceRankWodId > 0;

                EventsManager.SendEvent(new ServerLoggedInPlayerAllianceEvent().Set(
                    response.Player.AllianceId,
                    response.HasEverCreatedAlliance,
                    response.HasEverBeenInAlliance,
                    allianceHasRankData ? response.AllianceData.AllianceRankWodId : 0
                ));

                // Alliance details are published only for members. Stats are skipped when they are
                // absent.
                if (playerIsInAlliance)
                {
                    EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.AllianceData.Alliance));
                    EventsManager.SendEvent(new AttacksTargetingAllianceCountChangedEvent().Set(response.AllianceData.RalliesTargetingMembers));
                    if (response.AllianceData.Alliance.AllianceStats != null)
                    {
                        EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.AllianceData.Alliance.AllianceStats.ToValueStatList()));
                    }
                }

                EventsManager.SendEvent(new ServerRegionIdUpdated(response.RegionId));
                // Send the event to process a "End Login Flow" track on Data Service
                EventsManager.SendEvent(new GameFlowStepEvent("LOGIN_END"));
            }
            else
            {
                // A handler supplied by the caller replaces the default dialog.
                if (OnError == null) CommandsUtils.OpenErrorDialog(response.Error);
                else EventsManager.SendEvent(new OpenErrorDialog(response.Error.Code, OnError));

                // Send the event to process a "End Login Flow with ERROR" track on Data Service
                EventsManager.SendEvent(new GameFlowStepEvent("LOGIN_END_WITH_ERROR"));
                // The throw comes after the events, so listeners have already seen the failure.
                throw new CommandException(response.Error, MessageId);
            }
        }

        /// <summary>
        /// Offline reply for a player with no alliance. It goes through the normal success path.
        /// </summary>
        public override void ProcessMockResponse()
        {
            var responseMessage = new LoginResponse {
                Player = new Com.Elroria.Millennium.Protobuf.Player.Player {
                    Id = 5,
                    Name = "Testplayer.100001", //temporary
                    AllianceId = 0
                },
                PlayerBaseId = new System.Collections.Generic.List<long>() { 5 }
            };
            ProcessResponse(responseMessage);
        }
    }
}
