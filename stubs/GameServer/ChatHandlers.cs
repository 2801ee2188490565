// Stand-in for the game's server: the chat registration check. The game's server keeps the chat
// server's accounts: the player's account there is its id, its password the first 32 characters
// of the session token. This stand-in makes the account on the local chat server (prosody, see
// chat/) with prosodyctl.
using System;
using System.Diagnostics;
using System.IO;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Account;

namespace GameServer
{
    public static class ChatHandlers
    {
        /// <summary>
        /// The chat server's domain (chat/prosody.cfg.lua) and its folder (chat/start.sh).
        /// </summary>
        public const string ChatDomain = "millennium.local";
        private const int MaxPasswordLength = 32;

        public static void Register(Server server)
        {
            server.On<ChatRegistrationCheckRequest>((int)GameCommands.ChatRegistrationCheck, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null || string.IsNullOrEmpty(request.Password))
                    return Reply.Fail(new ChatRegistrationCheckResponse().ToBytes());
                string token = player.AuthenticationToken;
                if (request.Password != token.Substring(0, Math.Min(token.Length, MaxPasswordLength)))
                    return Reply.Fail(new ChatRegistrationCheckResponse().ToBytes());
                return RegisterChatAccount(player.Id.ToString(), request.Password)
                    ? Reply.Ok(new ChatRegistrationCheckResponse().ToBytes())
                    : Reply.Fail(new ChatRegistrationCheckResponse().ToBytes());
            });
        }

        /// <summary>
        /// Makes the account, or sets its password when it exists.
        /// </summary>
        public static bool RegisterChatAccount(string user, string password)
        {
            string folder = Environment.GetEnvironmentVariable("CHAT_DIR") ?? "/tmp/millennium-chat";
            var start = new ProcessStartInfo("prosodyctl")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            foreach (string argument in new[] { "--config", Path.Combine(folder, "prosody.cfg.lua"), "register", user, ChatDomain, password })
                start.ArgumentList.Add(argument);
            try
            {
                using (Process process = Process.Start(start))
                {
                    process.StandardOutput.ReadToEnd();
                    process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return false;
            }
        }
    }
}
