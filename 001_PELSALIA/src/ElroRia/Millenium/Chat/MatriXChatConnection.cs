/*
 * Connect replaces any earlier client with a new XmppClient and MucManager and sends each of the
 * client's events through OnMainThread, which drops events from a client that is no longer
 * current. OnLogin resolves the connect promise, while an auth error or a client error rejects it.
 * EnterChannel stores one promise per channel, and OnPresence settles it: an error presence
 * rejects it, and the player's own presence resolves it. Disconnect and OnClose reject every entry
 * still pending. Presences also fill ActiveUsersPerChannel and the nickname-to-login map that
 * OnMessage uses to attach a player id. Each listener is a single slot that the owner sets and
 * clears.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Matrix;
using Matrix.Xmpp;
using Matrix.Xmpp.Client;
using UnityEngine;

namespace ElroRia.Millenium.Chat
{
    /// <summary>
    /// The chat connection over the MatriX XMPP client: one login to the chat server and one
    /// multi-user room a channel. The client reports on its own thread; every report is passed to
    /// the main thread (ThreadsSystem) before a promise or listener sees it.
    /// </summary>
    public class MatriXChatConnection : IChatConnection
    {
        private readonly ChatConfig _config;
        /// <summary>
        /// Null whenever there is no live client (after Disconnect, a close or an auth error).
        /// Because OnMainThread compares each event's client with this field, setting it to null
        /// also silences the old client.
        /// </summary>
        private XmppClient _client;
        private MucManager _mucManager;
        private string _nickname;
        private Promise _connectPromise;
        /// <summary>
        /// Keyed by the channel passed to EnterChannel, while OnPresence looks entries up by the
        /// presence sender's user part. A repeated EnterChannel for one channel replaces the stored
        /// promise.
        /// </summary>
        private readonly Dictionary<string, Promise> _enteringChannels = new Dictionary<string, Promise>();
        // Each occupant's chat login (the player id) by nickname, from the rooms' presences.
        private readonly Dictionary<string, string> _logins = new Dictionary<string, string>();

        /// <summary>
        /// Each listener is a single slot, so setting one replaces whatever was set before.
        /// </summary>
        private Action<ChatMessage> _onMessageReceived;
        private Action _onConnected;
        private Action _onDisconnected;
        private Action _onPresence;
        private Action _onAuthError;

        public MatriXChatConnection(ChatConfig config)
        {
            _config = config;
            // The nicknames currently available in each room, kept up to date by OnPresence.
            ActiveUsersPerChannel = new Dictionary<string, List<string>>();
        }

        public bool IsConnected { get { return _client != null && _client.IsLoggedIn; } }

        public Dictionary<string, List<string>> ActiveUsersPerChannel { get; private set; }

        /// <summary>
        /// The login is the account name on the chat server, the nickname the name shown in the
        /// channels. The promise is rejected on a refused login or a failed connection.
        /// </summary>
        public IPromise Connect(string login, string password, string nickname)
        {
            // Closes any previous client first and rejects its pending channel entries. If a
            // client existed, the disconnected listener also fires before the new connection
            // starts.
            Disconnect();
            _nickname = nickname;
            _connectPromise = new Promise();
            _client = new XmppClient
            {
                Username = login,
                Password = password,
                XmppDomain = _config.XmppDomain,
                Hostname = _config.HostName,
                Port = _config.Port
            };
            _mucManager = new MucManager(_client);
            // Each handler captures this client, so an event that arrives after a later Connect or
            // a Disconnect fails the check in OnMainThread and is ignored.
            XmppClient client = _client;
            _client.OnLogin += (sender, args) => OnMainThread(client, OnLogin);
            _client.OnAuthError += (sender, args) => OnMainThread(client, OnAuthError);
            _client.OnError += (sender, args) => OnMainThread(client, () => OnError(args.Exception));
            _client.OnClose += (sender, args) => OnMainThread(client, OnClose);
            _client.OnMessage += (sender, args) => OnMainThread(client, () => OnMessage(args.Message));
            _client.OnPresence += (sender, args) => OnMainThread(client, () => OnPresence(args.Presence));
            // The returned promise settles later, when OnLogin, OnAuthError or OnError runs on the
            // main thread.
            _client.Open();
            return _connectPromise;
        }

        public void Disconnect()
        {
            if (_client == null)
                return;
            XmppClient client = _client;
            // The field is cleared before Close, so a close event reported by this client fails
            // the OnMainThread check and OnClose does not reset state or notify a second time.
            _client = null;
            client.Close();
            ActiveUsersPerChannel.Clear();
            RejectEnteringChannels(new Exception("chat disconnected"));
            if (_onDisconnected != null)
                _onDisconnected();
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Resolves when the channel's room has taken this player in.
        /// </summary>
        public IPromise EnterChannel(string channel, string password)
        {
            // IsConnected needs a finished login, not just an opened client.
            if (!IsConnected)
                return Promise.Rejected(new Exception("chat not connected"));
            var promise = new Promise();
            _enteringChannels[channel] = promise;
            // The room replays up to the configured number of history messages; they come back
            // through OnMessage.
            _mucManager.EnterRoom(_config.CreateRoomJid(channel), _nickname, password, _config.NumHistoryEntries);
            return promise;
        }

        public void LeaveChannel(string channel)
        {
            // The local user list is dropped even when there is no connection to send the exit on.
            ActiveUsersPerChannel.Remove(channel);
            if (IsConnected)
                _mucManager.ExitRoom(_config.CreateRoomJid(channel), _nickname);
        }

        public void SendMessage(string channel, string message)
        {
            // A multi-user room reflects a groupchat message to all occupants, the sender
            // included, so the player's own message also comes back through OnMessage.
            _mucManager.SendGroupChat(_config.CreateRoomJid(channel), message);
        }

        public void SetOnMessageReceivedListener(Action<ChatMessage> callback) { _onMessageReceived = callback; }
        public void ClearOnMessageReceivedListener() { _onMessageReceived = null; }
        public void SetOnConnectedListener(Action callback) { _onConnected = callback; }
        public void ClearOnConnectedListener() { _onConnected = null; }
        public void SetOnDisconnectedListener(Action listener) { _onDisconnected = listener; }
        public void ClearOnDisconnectedListener() { _onDisconnected = null; }
        public void SetOnPresenceListener(Action listener) { _onPresence = listener; }
        public void ClearOnPresenceListener() { _onPresence = null; }
        public void SetOnAuthErrorListener(Action listener) { _onAuthError = listener; }
        public void ClearOnAuthErrorListener() { _onAuthError = null; }

        /// <summary>
        /// Reports of a client that has since been replaced or closed are dropped.
        /// </summary>
        private void OnMainThread(XmppClient client, Action action)
        {
            ThreadsSystem.OnMainThread(() =>
            {
                // Reference comparison: a replaced or cleared client no longer matches, and its
                // queued actions are skipped.
                if (client == _client)
                    action();
            });
        }

        private void OnLogin()
        {
            _connectPromise.Resolve();
            if (_onConnected != null)
                _onConnected();
        }

        private void OnAuthError()
        {
            // Clearing the field makes IsConnected false and drops this client's later reports,
            // its close included, so only the auth-error listener hears of this case.
            _client = null;
            _connectPromise.Reject(new Exception("chat login refused"));
            if (_onAuthError != null)
                _onAuthError();
        }

        private void OnError(Exception exception)
        {
            Debug.LogWarning("chat: " + exception.Message);
            // Only logged here. Clearing the connection state is left to OnClose.
            _connectPromise.Reject(exception);
        }

        private void OnClose()
        {
            // The client has already closed, so only the local state is reset here.
            _client = null;
            ActiveUsersPerChannel.Clear();
            RejectEnteringChannels(new Exception("chat disconnected"));
            if (_onDisconnected != null)
                _onDisconnected();
        }

        private void OnMessage(Message message)
        {
            // Only room messages with a text: the room is the channel, the sender's nickname in
            // the room the user, the login its presence showed the player id (0 when none did).
            if (message.Type != MessageType.groupchat || message.From == null || string.IsNullOrEmpty(message.Body))
                return;
            string login;
            long playerId;
            // In a room JID the resource is the occupant's nickname. When no presence gave a
            // login, login stays null, long.TryParse fails and playerId is 0.
            _logins.TryGetValue(message.From.Resource, out login);
            long.TryParse(login, out playerId);
            // The room's user part becomes the channel; the alliance tag is always empty from this
            // connection.
            var chatMessage = new ChatMessage(message.From.User, message.From.Resource, string.Empty, message.Body,
                message.Delay ?? DateTime.UtcNow, playerId);
            if (_onMessageReceived != null)
                _onMessageReceived(chatMessage);
        }

        private void OnPresence(Presence presence)
        {
            // Presences without a room sender are ignored.
            if (presence.From == null || string.IsNullOrEmpty(presence.From.User))
                return;
            string channel = presence.From.User;
            Promise entering;
            _enteringChannels.TryGetValue(channel, out entering);
            // An error presence never touches the user lists; it only rejects an entry that is
            // pending for that channel.
            if (presence.Type == PresenceType.error)
            {
                if (entering != null)
                {
                    _enteringChannels.Remove(channel);
                    entering.Reject(new Exception("chat channel refused: " + channel));
                }
                return;
            }

            List<string> users;
            if (!ActiveUsersPerChannel.TryGetValue(channel, out users))
            {
                users = new List<string>();
                ActiveUsersPerChannel.Add(channel, users);
            }
            string user = presence.From.Resource;
            // Removing before adding keeps each nickname at most once. A repeated available
            // presence for one nickname moves it to the end, and an unavailable one leaves it out.
            users.Remove(user);
            if (presence.Type == PresenceType.available)
                users.Add(user);
            // Kept after the occupant leaves, so later messages under the same nickname still map
            // to this login.
            if (presence.MucItemJid != null)
                _logins[user] = presence.MucItemJid.User;

            // Runs before the entry is resolved, so a presence listener already sees the full user
            // list when the EnterChannel promise resolves.
            if (_onPresence != null)
                _onPresence();
            // The room sends the player's own presence last, after those of everyone already in.
            if (entering != null && presence.MucStatusCodes.Contains(110))
            {
                _enteringChannels.Remove(channel);
                entering.Resolve();
            }
        }

        private void RejectEnteringChannels(Exception exception)
        {
            // The promises are copied and the dictionary cleared first, so a rejection handler
            // that calls EnterChannel again adds to an empty dictionary rather than to one being
            // iterated.
            var entering = new List<Promise>(_enteringChannels.Values);
            _enteringChannels.Clear();
            for (int i = 0; i < entering.Count; i++)
                entering[i].Reject(exception);
        }
    }
}
