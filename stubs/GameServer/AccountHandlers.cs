// Stand-in for the game's server: the start-up dialogue (version check, account lookup, register,
// login, echo, app in the background and back) and the account's credentials (email, password, confirmation, data consent, logout,
// age cheat), answered from the request and the accounts in the World.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Account;
using Com.Elroria.Millennium.Protobuf.Misc;

namespace GameServer
{
    public static class AccountHandlers
    {
        public static void Register(Server server)
        {
            World world = server.World;

            server.On<VersionCheckRequest>((int)GameCommands.VersionCheck, (session, request) => Reply.Ok(new VersionCheckResponse
            {
                ProtoVersion = world.ProtoVersion,
                ServerInstance = Environment.ProcessId,
                ZoneId = world.RegionId
            }.ToBytes()));

            server.On<ApplicationDidEnterBackgroundRequest>((int)GameCommands.ApplicationDidEnterBackground, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new ApplicationDidEnterBackgroundResponse { Error = NotLoggedIn() }.ToBytes());
                session.Player.InBackground = true;
                return Reply.Ok(new ApplicationDidEnterBackgroundResponse().ToBytes());
            });

            server.On<ApplicationDidEnterForegroundRequest>((int)GameCommands.ApplicationDidEnterForeground, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new ApplicationDidEnterForegroundResponse { Error = NotLoggedIn() }.ToBytes());
                session.Player.InBackground = false;
                return Reply.Ok(new ApplicationDidEnterForegroundResponse().ToBytes());
            });

            server.On<EchoRequest>((int)GameCommands.Echo, (session, request) => Reply.Ok(new EchoResponse { Msg = request.Msg }.ToBytes()));

            server.On<AccountExistsForDeviceIdRequest>((int)GameCommands.AccountExistsForDeviceId, (session, request) => Reply.Ok(new AccountExistsForDeviceIdResponse
            {
                Exists = world.FindByDevice(request.DeviceId) != null
            }.ToBytes()));

            server.On<RegisterRequest>((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_REGISTER_REQ, (session, request) =>
            {
                if (world.FindByEmail(request.Email) != null)
                    return Reply.Fail(new RegisterResponse { Error = Refused("Email already registered"), Email = request.Email }.ToBytes());

                PlayerState player = world.Register(request.DeviceId, request.Email, request.Password, request.Language, request.Country);
                return Reply.Ok(new RegisterResponse
                {
                    PlayerId = player.Id,
                    PlayerName = player.Name,
                    Email = player.Email,
                    AuthenticationToken = player.AuthenticationToken
                }.ToBytes());
            });

            server.On<LoginRequest>((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_LOGIN_REQ, (session, request) =>
            {
                PlayerState player;
                string refusal = FindLogin(world, request, out player);
                if (refusal != null)
                {
                    return Reply.Fail(new LoginResponse
                    {
                        Error = player == null ? Error(ErrorCodes.PlayerProfileAccountNotFound, refusal) : Refused(refusal)
                    }.ToBytes());
                }

                if (player.Banned)
                    return Reply.Fail(new LoginResponse { Error = Refused("Banned") }.ToBytes());

                // A login with the password opens a new session: the token other devices hold expires.
                if (!string.IsNullOrEmpty(request.Password))
                    player.AuthenticationToken = World.NewToken();
                server.LogIn(session, player);
                LoginResponse response = new LoginResponse
                {
                    Player = new Com.Elroria.Millennium.Protobuf.Player.Player { Id = player.Id, Name = player.Name, AllianceId = player.AllianceId },
                    Email = player.Email,
                    IsEmailConfirmed = player.IsEmailConfirmed,
                    RegionId = player.RegionId,
                    AuthenticationToken = player.AuthenticationToken,
                    HasEverBeenInAlliance = player.HasEverBeenInAlliance,
                    HasEverCreatedAlliance = player.HasEverCreatedAlliance
                };
                AllianceState alliance = world.FindAlliance(player.AllianceId);
                if (alliance != null)
                {
                    response.AllianceData = new PrivatePlayerAllianceData { Alliance = world.ToMessage(alliance), AllianceRankWodId = player.AllianceRankWodId };
                    response.AllianceData.Alliance.AllianceStats = AllianceHandlers.AllianceStats(alliance, player);
                }
                response.PlayerBaseId = new System.Collections.Generic.List<long> { player.BaseId };
                // The client asks for the inventory when it hears the inventory notice (173); a player
                // who has not accepted the data consent is asked for it (RequestDataConsentPopup, 539); a
                // member hears its alliance's open helps, its daily help bar, store and wish list (the
                // alliance notice, 100).
                session.AfterReply = () =>
                {
                    session.Push(173, new Com.Elroria.Millennium.Protobuf.Player.InventoryUpdateNotice().ToBytes());
                    if (alliance != null)
                        session.Push(100, new Com.Elroria.Millennium.Protobuf.Alliance.General.AllianceUpdateNotice { Helps = AllianceHandlers.HelpsFor(world, alliance, player), HasAllianceHelpData = true, DailyFundsloyaltyHelpBar = AllianceHandlers.HelpBar(player), AllianceStoreItems = AllianceHandlers.StoreItems(alliance), AllianceCatalogItems = AllianceHandlers.WishedItems(alliance) }.ToBytes());
                    if (!player.DataConsentGiven)
                        session.Push(539, new RequestDataConsentPopup().ToBytes());
                };
                return Reply.Ok(response.ToBytes());
            });

            server.On<LogoutRequest>((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_LOGOUT_REQ, (session, request) =>
            {
                server.LogOut(session);
                return Reply.Ok(new LogoutResponse().ToBytes());
            });

            server.On<LinkEmailRequest>((int)GameCommands.LinkEmail, (session, request) =>
            {
                string refusal = session.Player == null ? "Not logged in"
                    : session.Player.Email != null ? "An email is linked already"
                    : EmailRefusal(world, request.NewCredentials.Email, request.NewCredentials.Password);
                if (refusal != null)
                    return Reply.Fail(new LinkEmailResponse { Error = Refused(refusal) }.ToBytes());

                world.ChangeEmail(session.Player, request.NewCredentials.Email);
                session.Player.Password = request.NewCredentials.Password;
                session.Player.ConfirmationMailsSent++;
                return Reply.Ok(new LinkEmailResponse().ToBytes());
            });

            server.On<UpdateEmailRequest>((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_UPDATE_EMAIL_REQ, (session, request) =>
            {
                string refusal = session.Player == null ? "Not logged in"
                    : session.Player.Password != request.UpdatedEmail.Password ? "Wrong password"
                    : EmailRefusal(world, request.UpdatedEmail.Email, request.UpdatedEmail.Password);
                if (refusal != null)
                    return Reply.Fail(new UpdateEmailResponse { Error = Refused(refusal) }.ToBytes());

                world.ChangeEmail(session.Player, request.UpdatedEmail.Email);
                session.Player.IsEmailConfirmed = false;
                session.Player.ConfirmationMailsSent++;
                return Reply.Ok(new UpdateEmailResponse().ToBytes());
            });

            server.On<ResendConfirmEmailRequest>((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_RESEND_CONFIRM_EMAIL_REQ, (session, request) =>
            {
                string refusal = session.Player == null ? "Not logged in"
                    : session.Player.Email == null ? "No email linked"
                    : session.Player.IsEmailConfirmed ? "Email confirmed already" : null;
                if (refusal != null)
                    return Reply.Fail(new ResendConfirmEmailResponse { Error = Refused(refusal) }.ToBytes());
                session.Player.ConfirmationMailsSent++;
                return Reply.Ok(new ResendConfirmEmailResponse().ToBytes());
            });

            // The confirmation link of the mail, as the cheat follows it: the email counts as
            // confirmed and the client hears it by the EmailConfirmedUpdate notice (183).
            server.On<ConfirmEmailCheatRequest>((int)GameCommands.ConfirmEmailCheat, (session, request) =>
            {
                if (session.Player == null || session.Player.Email == null)
                    return Reply.Fail(new ConfirmEmailCheatResponse { Error = Refused("No email linked") }.ToBytes());

                session.Player.IsEmailConfirmed = true;
                session.Push(183, new EmailConfirmedUpdateNotice().ToBytes());
                return Reply.Ok(new ConfirmEmailCheatResponse().ToBytes());
            });

            server.On<ResetPasswordRequest>((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_RESET_PASSWORD_REQ, (session, request) =>
            {
                PlayerState player = world.FindByEmail(request.Email);
                if (player == null)
                    return Reply.Fail(new ResetPasswordResponse { Error = Error(ErrorCodes.PlayerProfileAccountNotFound, "No account for " + request.Email) }.ToBytes());
                player.PasswordResetMailsSent++;
                return Reply.Ok(new ResetPasswordResponse().ToBytes());
            });

            server.On<ChangeAccountPasswordRequest>((int)GameCommands.ChangeAccountPassword, (session, request) =>
            {
                string refusal = session.Player == null ? "Not logged in"
                    : session.Player.Password != request.OldPassword ? "Wrong password"
                    : string.IsNullOrEmpty(request.NewPassword) ? "Empty password" : null;
                if (refusal != null)
                    return Reply.Fail(new ChangeAccountPasswordResponse { Error = Refused(refusal) }.ToBytes());

                session.Player.Password = request.NewPassword;
                return Reply.Ok(new ChangeAccountPasswordResponse().ToBytes());
            });

            server.On<GivenDataConsentRequest>((int)GameCommands.AcceptDataConsent, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new GivenDataConsentResponse { Error = Error(ErrorCodes.PlayerProfileAccountNotFound, "Not logged in") }.ToBytes());

                session.Player.DataConsentGiven = true;
                return Reply.Ok(new GivenDataConsentResponse().ToBytes());
            });

            server.On<AgeAccountCheatRequest>((int)GameCommands.AgeAccountCheat, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new AgeAccountCheatResponse { Error = NotLoggedIn() }.ToBytes());
                if (request.SecondsToAgeAccount <= 0)
                    return Reply.Fail(new AgeAccountCheatResponse { Error = Refused("Seconds must be positive") }.ToBytes());

                session.Player.CreatedAt = session.Player.CreatedAt.AddSeconds(-request.SecondsToAgeAccount);
                return Reply.Ok(new AgeAccountCheatResponse().ToBytes());
            });
        }

        /// <summary>
        /// Why an email and password cannot become an account's credentials, or null.
        /// </summary>
        private static string EmailRefusal(World world, string email, string password)
        {
            if (string.IsNullOrEmpty(email) || !email.Contains("@"))
                return "Invalid email";
            if (string.IsNullOrEmpty(password))
                return "Empty password";
            return world.FindByEmail(email) != null ? "Email already registered" : null;
        }

        /// <summary>
        /// The three ways the client logs in: the device id alone, the player id with the session
        /// token, or the email (else the player id) with the password. Returns why the login is
        /// refused, or null; player is the account found, if any.
        /// </summary>
        private static string FindLogin(World world, LoginRequest request, out PlayerState player)
        {
            if (!string.IsNullOrEmpty(request.Password))
            {
                player = string.IsNullOrEmpty(request.Email) ? world.Find(request.PlayerId) : world.FindByEmail(request.Email);
                if (player == null)
                    return "No account for " + (request.Email ?? request.PlayerId.ToString());
                return player.Password == request.Password ? null : "Wrong password";
            }

            if (!string.IsNullOrEmpty(request.AuthenticationToken))
            {
                player = world.Find(request.PlayerId);
                if (player == null)
                    return "No account " + request.PlayerId;
                return player.AuthenticationToken == request.AuthenticationToken ? null : "Session token expired";
            }

            player = world.FindByDevice(request.DeviceId);
            return player == null ? "No account for this device" : null;
        }

        public static ErrorMessage Error(ErrorCodes code, string message)
        {
            return new ErrorMessage { Code = code, Message = message };
        }

        public static ErrorMessage NotLoggedIn()
        {
            return Error(ErrorCodes.PlayerProfileAccountNotFound, "Not logged in");
        }

        /// <summary>
        /// The refusals that have an error code of their own, which the client's error dialog
        /// shows the text of; any other is UNKNOWN.
        /// </summary>
        private static readonly Dictionary<string, ErrorCodes> RefusalCodes = new Dictionary<string, ErrorCodes>
        {
            { "Not enough resources", ErrorCodes.NotEnoughResources },
            { "Not enough resources to scout", ErrorCodes.NotEnoughResources },
            { "Not enough hard currency", ErrorCodes.NotEnoughHardCurrency },
            { "The construction queue is full", ErrorCodes.QueueFull },
            { "The research queue is full", ErrorCodes.QueueFull },
            { "All training queues are busy", ErrorCodes.QueueFull },
            { "Requirements not met", ErrorCodes.RequirementsNotMet },
            { "Wrong password", ErrorCodes.WrongPassword },
            { "Name taken", ErrorCodes.NameTaken },
            { "Empty name", ErrorCodes.EmptyName },
            { "The hero needs a name", ErrorCodes.EmptyName },
            { "Bookmark name is empty", ErrorCodes.EmptyName },
            { "The leader hands over the lead before leaving", ErrorCodes.AllianceLeaderCannotLeave },
            { "Nothing scanned there", ErrorCodes.NothingToReveal },
            { "Session token expired", ErrorCodes.SessionExpired },
            { "Status too long", ErrorCodes.StatusTooLong },
            { "Email already registered", ErrorCodes.EmailTaken }
        };

        public static ErrorMessage Refused(string why)
        {
            ErrorCodes code;
            return Error(RefusalCodes.TryGetValue(why, out code) ? code : ErrorCodes.UNKNOWN, why);
        }
    }
}
