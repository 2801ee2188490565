// Stand-in for the game's server: the start-up dialogue (version check, account lookup, register,
// login, echo), answered from the request and the accounts in the World.
using System;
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

            server.On<VersionCheckRequest>(499, (session, request) => Reply.Ok(new VersionCheckResponse
            {
                ProtoVersion = world.ProtoVersion,
                ServerInstance = Environment.ProcessId,
                ZoneId = world.RegionId
            }.ToBytes()));

            server.On<EchoRequest>(500, (session, request) => Reply.Ok(new EchoResponse { Msg = request.Msg }.ToBytes()));

            server.On<AccountExistsForDeviceIdRequest>(187, (session, request) => Reply.Ok(new AccountExistsForDeviceIdResponse
            {
                Exists = world.FindByDevice(request.DeviceId) != null
            }.ToBytes()));

            server.On<RegisterRequest>((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_REGISTER_REQ, (session, request) =>
            {
                if (world.FindByEmail(request.Email) != null)
                    return Reply.Fail(new RegisterResponse { Error = Error(ErrorCodes.UNKNOWN, "Email already registered"), Email = request.Email }.ToBytes());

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
                        Error = Error(player == null ? ErrorCodes.PlayerProfileAccountNotFound : ErrorCodes.UNKNOWN, refusal)
                    }.ToBytes());
                }

                server.LogIn(session, player);
                LoginResponse response = new LoginResponse
                {
                    Player = new Com.Elroria.Millennium.Protobuf.Player.Player { Id = player.Id, Name = player.Name, AllianceId = player.AllianceId },
                    Email = player.Email,
                    IsEmailConfirmed = player.IsEmailConfirmed,
                    RegionId = player.RegionId,
                    AuthenticationToken = player.AuthenticationToken
                };
                response.PlayerBaseId = new System.Collections.Generic.List<long> { player.BaseId };
                return Reply.Ok(response.ToBytes());
            });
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
    }
}
