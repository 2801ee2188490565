/*
 * Runs the chat client: it logs in through a chat connection, joins the player's region channel
 * and then the alliance channel, keeps a capped history for each channel and passes incoming
 * messages to listeners registered for that channel. Game events drive it: a login event calls
 * Login, alliance create, join, leave and disband events enter or leave the alliance channel, and
 * a lost connection clears everything. An auth error before any registration reply sends one
 * registration-check event, and the server's reply starts a timer that logs in again after a
 * random wait. Active channels, histories and listeners are shared state that ClearConnection
 * empties together.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Chat.Events;
using ElroRia.Moonshots.Shared;
using System;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.WorldMap;
using UnityEngine;

namespace ElroRia.Millenium.Chat
{
    /// <summary>
    /// Promise subclass that also holds the name of the channel it was created with.
    /// </summary>
    public class EnterChannelPromise : Promise
    {
        public EnterChannelPromise(string channelName)
        {
            ChannelName = channelName;
        }
        public string ChannelName { get; private set; }
    }
    
    public class ChatSystem : MonoBehaviour, ISystem
    {

        /// <summary>
        /// Handed to the connection when it is created; its NumHistoryEntries caps each channel's
        /// history.
        /// </summary>
        [InlineEditor] public ChatConfig ChatConfig;
        
        private IChatConnection _chatConnection;
        
        private string _playerName;
        
        /// <summary>
        /// Filled with the region id of the player's base, so region 7 gives "region7".
        /// </summary>
        [SerializeField] private string _regionChannelFormatter = "region{0}";
        /// <summary>
        /// Prepended to an alliance id, so alliance 42 gives "alliance_42". AllianceChatTab builds
        /// the same name from its own serialized prefix, and the two prefixes must match.
        /// </summary>
        [SerializeField] private string _allianceChannelPrefix = "alliance_";

        /// <summary>
        /// Auth tokens are cut to at most this many characters before they are used as the chat
        /// password. A 40-character token sends its first 32 characters; a 10-character token is
        /// sent whole.
        /// </summary>
        [SerializeField, Tooltip("This is shared with serverside, dont change it without consulting them")]
        private int _maxPasswordLenght = 32;

        /// <summary>
        /// Set when the server's registration reply arrives and never cleared here, so later auth
        /// errors request no further check.
        /// </summary>
        private bool _checkedRegistrationOnce;
        /// <summary>
        /// Counts calls of the retry timer, which TryLoginAfterChatRegistrationCheck compares with
        /// a random wait.
        /// </summary>
        private int _waitedBeforeLoginAgainAfterRegistrationCheck;

        private UpdateHandler _updateHandler;
        
        /// <summary>
        /// Listeners, histories and active channels are keyed by channel name and are emptied
        /// together in ClearConnection, so widgets must register their listeners again after a
        /// logout.
        /// </summary>
        private Dictionary<string, List<Action<ChatMessage>>> _channelListeners = new Dictionary<string, List<Action<ChatMessage>>>(0);
        private Dictionary<string, LinkedList<ChatMessage>> _channelHistories = new Dictionary<string, LinkedList<ChatMessage>>(0);
        private List<string> _activeChannels = new List<string>(0);
        
        /// <summary>
        /// Stays -1 until Login reads the account's player id, which is then sent as the chat user
        /// id.
        /// </summary>
        private long _playerId = -1;

        /// <summary>
        /// False before the first Login creates a connection, and false while an existing
        /// connection is not connected.
        /// </summary>
        public bool LoggedIn => _chatConnection != null && _chatConnection.IsConnected;

        public string RegionChannelName 
        {
            get
            {
                // Looked up on every read, so the name follows the player's current base region.
                var worldSystem = Systems.Get<WorldMapSystem>();
                int region = worldSystem.PlayerBasePosition.RegionId;
                return string.Format(_regionChannelFormatter, region);
            }
        }

        public void AwakeSystem()
        {
            
        }
        
        public void PostAwakeSystem()
        {
            this.Listeners().Add<ChatDoLoginEvent>(OnChatDoLoginEvent)
                .Add<ConnectionLostEvent>(OnConnectionLost)
                .Add<AllianceJoinedAttemptEvent>(OnAllianceJoinedAttemptEvent)
                .Add<CreatedAllianceEvent>(OnCreatedAllianceEvent)
                .Add<AllianceLeftEvent>(OnAllianceLeftEvent)
                .Add<DisbandedAllianceEvent>(OnDisbandedAllianceEvent)
                .Add<ServerChatRegistrationCheckedEvent>(OnServerChatRegistrationCheckedEvent);
        }

        private void OnConnectionLost(ConnectionLostEvent connectionLostEvent)
        {
            // Clears channels, histories and listeners and disconnects, but keeps the connection
            // object, so a later Login reuses it.
            Logout();
        }

        private void OnCreatedAllianceEvent(CreatedAllianceEvent eventData)
        {
            EnterAllianceChannel(eventData.AllianceId);
        }

        private void OnAllianceJoinedAttemptEvent(AllianceJoinedAttemptEvent eventData)
        {
            if (eventData.JoiningSuccessful)
            {
                EnterAllianceChannel(eventData.AllianceId);
            }
        }

        private void OnAllianceLeftEvent(AllianceLeftEvent eventData)
        {
            LeaveAllianceChannel(eventData.OldAllianceId);
        }

        private void OnDisbandedAllianceEvent(DisbandedAllianceEvent eventData)
        {
            LeaveAllianceChannel(eventData.OldAllianceId);
        }

        private void LeaveAllianceChannel(long allianceId)
        {
            LeaveChannel(_allianceChannelPrefix + allianceId);
        }

        private void OnServerChatRegistrationCheckedEvent(ServerChatRegistrationCheckedEvent eventData)
        {
            // Set before the retry starts, so an auth error from the next attempt sends no new
            // check; the reply's success flag is not read.
            _checkedRegistrationOnce = true;
            // Unity's integer Random.Range excludes its upper bound, so the wait is 1 to 4 timer
            // calls.
            int waitBeforeLoginAgain = UnityEngine.Random.Range(1, 5);
            // Each reply creates a new handler that replaces the one in the field.
            _updateHandler = this.CreateUpdateHandler(() => TryLoginAfterChatRegistrationCheck(waitBeforeLoginAgain), 1f);
            _updateHandler.StartUpdate(0f);
        }

        protected void OnDestroy()
        {
            // The callbacks are unhooked and the connection disconnected before DestroyConnection
            // disposes it.
            ClearConnection();
            DestroyConnection();
            this.Listeners().RemoveAll();
        }

        private void ClearConnection()
        {
            if (_chatConnection != null)
            {
                _chatConnection.ClearOnConnectedListener();
                _chatConnection.ClearOnDisconnectedListener();
                _chatConnection.ClearOnMessageReceivedListener();
                _chatConnection.ClearOnPresenceListener();
                _chatConnection.ClearOnAuthErrorListener();
                _chatConnection.Disconnect();
            }
            // Runs even when there is no connection, so a Logout before any Login still empties
            // the collections.
            _channelListeners.Clear();
            _activeChannels.Clear();
            _channelHistories.Clear();
        }
        private void DestroyConnection()
        {
            if (_chatConnection != null)
            {
                Debug.Log("disconnected");
                _chatConnection.Dispose();
            }
        }
        
        private void OnChatDoLoginEvent(ChatDoLoginEvent eventData)
        {
            Login();
        }

        public IPromise Login()
        {
            var authToken = Systems.Get<AccountSystem>().SessionAuthToken;
            // Uses the same truncation as OnAuthError, so the login and the registration check
            // send the same password. The token must not be null.
            authToken = authToken.Substring(0, Math.Min(authToken.Length, _maxPasswordLenght)); 
            _playerName = Systems.Get<AccountSystem>().PlayerName;
            _playerId = Systems.Get<AccountSystem>().PlayerId;

            // Created on the first Login and reused on later ones, including after a Logout.
            if (_chatConnection == null)
            {
                _chatConnection = new MatriXChatConnection(ChatConfig);
            }
            
            // The callbacks are set before Connect so they are in place for this attempt. They are
            // set again on every Login because ClearConnection removes them.
            _chatConnection.SetOnMessageReceivedListener(OnMessageReceived);
            _chatConnection.SetOnConnectedListener(OnConnected);
            _chatConnection.SetOnDisconnectedListener(OnDisconnected);
            _chatConnection.SetOnPresenceListener(OnPresence);
            _chatConnection.SetOnAuthErrorListener(OnAuthError);

            // The player id as text is the user id and the truncated token is the password; the
            // promise returned is the connection's own.
            return _chatConnection.Connect(_playerId.ToString(), authToken, _playerName);
        }

        private void OnConnected()
        {
            // The alliance channel is tried after the region join settles, whether that join
            // succeeded or failed. The connected event is sent at once, before either join
            // finishes.
            EnterChannel(RegionChannelName).Then(TryEnterCurrentAllianceChannel,
                exception =>
                {
                    TryEnterCurrentAllianceChannel();
                });

            EventsManager.SendEvent<ChatConnectedEvent>();
        }

        private void TryEnterCurrentAllianceChannel()
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Alliance playerAlliance = Systems.Get<AllianceSystem>().PlayerAlliance;
            if (playerAlliance != null)
            {
                EnterAllianceChannel(playerAlliance.AllianceId);
            }
        }

        /// <summary>
        /// LeaveChannel removes from _activeChannels, so this loop walks backward to visit every
        /// entry.
        /// </summary>
        private void OnDisconnected()
        {
            for (int i = _activeChannels.Count - 1; i >= 0; i--)
            {
                LeaveChannel(_activeChannels[i]);
            }

            EventsManager.SendEvent<ChatDisconnectedEvent>();
        }

        private void OnPresence()
        {
            // Sends one presence event for each active channel that the connection has a user set
            // for; channels without an entry get none.
            for (var i = 0; i < _activeChannels.Count; i++)
            {
                if (_chatConnection != null && _chatConnection.ActiveUsersPerChannel.ContainsKey(_activeChannels[i]))
                {
                    EventsManager.SendEvent<ChatOnPresenceEvent>(new ChatOnPresenceEvent()
                        .Set(_activeChannels[i], _chatConnection.ActiveUsersPerChannel[_activeChannels[i]]
                            .Count));
                }
            }
        }

        private void OnAuthError()
        {
            var authToken = Systems.Get<AccountSystem>().SessionAuthToken;
            authToken = authToken.Substring(0, Math.Min(authToken.Length, _maxPasswordLenght));
            // Only auth errors that arrive before any registration reply ask for a check; after a
            // reply, auth errors cause nothing here.
            if (!_checkedRegistrationOnce)
            {
                Debug.Log("OnAuthError");
                EventsManager.SendEvent(new ChatRegistrationCheckEvent().Set(authToken));
            }
        }

        public IPromise EnterChannel(string channelName)
        {
            // Joins with an empty channel password. The channel counts as active only when the
            // join promise resolves, so a failed join changes no state. Login must have created
            // the connection first.
            return _chatConnection.EnterChannel(channelName, string.Empty).Then(() => OnEnterChannel(channelName));
        }

        private void OnEnterChannel(string channelName)
        {
            UpdateActiveChannelsList(channelName);
            EventsManager.SendEvent<ChatEnterChannelEvent>(new ChatEnterChannelEvent().Set(channelName));
        }
        
        private void LeaveChannel(string channelName)
        {
            // Only active channels are left on the connection, but the history is dropped and the
            // leave event is sent for any name. Listeners stay registered.
            if (_activeChannels.Contains(channelName))
            {
                _chatConnection.LeaveChannel(channelName);
                _activeChannels.Remove(channelName);
            }

            if (_channelHistories.ContainsKey(channelName))
            {
                _channelHistories.Remove(channelName);
            }
            
            EventsManager.SendEvent<ChatLeaveChannelEvent>(new ChatLeaveChannelEvent().Set(channelName));
        }

        private void UpdateActiveChannelsList(string channelName)
        {
            // Duplicate names are ignored; a newly added channel triggers a presence update so its
            // member count is sent out.
            if (!_activeChannels.Contains(channelName))
            {
                _activeChannels.Add(channelName);
                OnPresence();
            }
        }

        public LinkedList<ChatMessage> GetChannelHistory(string channel)
        {
            // Returns null for a channel that has received no messages; entries run newest first.
            _channelHistories.TryGetValue(channel, out LinkedList<ChatMessage> channelHistory);
            return channelHistory;
        }

        private void OnMessageReceived(ChatMessage chatMessage)
        {
            // The history is updated before dispatch, so a listener that reads GetChannelHistory
            // already sees this message.
            AddMessageToHistory(chatMessage);
            DispatchMessage(chatMessage);
        }

        private void AddMessageToHistory(ChatMessage chatMessage)
        {
            LinkedList<ChatMessage> channelHistory;
            if (!_channelHistories.ContainsKey(chatMessage.Channel))
            {
                channelHistory = new LinkedList<ChatMessage>();
                _channelHistories.Add(chatMessage.Channel, channelHistory);
            }
            else
                channelHistory = _channelHistories[chatMessage.Channel];
            
            // The newest message goes to the front and the oldest drop off the back. With
            // NumHistoryEntries 50, the 51st message removes the first one received.
            channelHistory.AddFirst(chatMessage);
            while (channelHistory.Count > ChatConfig.NumHistoryEntries)
                channelHistory.RemoveLast();
        }

        private void TryLoginAfterChatRegistrationCheck(int waitBeforeLoginAgain)
        {
            // With a wait of 3, the counter reads 0, 1 and 2 on the first three calls, and the
            // login runs on the fourth call.
            if (_waitedBeforeLoginAgainAfterRegistrationCheck >= waitBeforeLoginAgain)
            {
                _updateHandler.StopUpdate();
                _waitedBeforeLoginAgainAfterRegistrationCheck = 0;
                // If the connection is already up, OnConnected rejoins the region and alliance
                // channels instead of logging in again.
                if (!LoggedIn)
                {
                    Login();
                }
                else
                {
                    OnConnected();
                }
            }
            _waitedBeforeLoginAgainAfterRegistrationCheck++;
        }

        public void Logout()
        {
            ClearConnection();
		}

		public void SendMessage(string text, string channel)
        {
            // A message sent while not logged in is dropped without notice.
            if (!LoggedIn)
                return;

            _chatConnection.SendMessage(channel, text);
        }

        public void AddChannelListener(string channel, Action<ChatMessage> listener, bool receiveHistory)
        {
            List<Action<ChatMessage>> listeners;
            if (_channelListeners.ContainsKey(channel))
                listeners = _channelListeners[channel];
            else
            {
                listeners = new List<Action<ChatMessage>>();
                _channelListeners.Add(channel, listeners);
            }
            
            // A listener may be added before its channel is joined. Adding the same listener twice
            // makes it run twice per message.
            listeners.Add(listener);

            // The history is replayed newest first, which is the order it is stored in.
            if (receiveHistory && _channelHistories.ContainsKey(channel))
            {
                LinkedList<ChatMessage> history = _channelHistories[channel];
                foreach (ChatMessage msg in history)
                    listener(msg);
            }
        }

        public void RemoveChannelListener(string channel, Action<ChatMessage> listener)
        {
            List<Action<ChatMessage>> listeners;
            if (_channelListeners.TryGetValue(channel, out listeners))
            {
                // Removes one registration of the listener, so a listener added twice remains
                // once.
                listeners.Remove(listener);
            }
        }

        private void DispatchMessage(ChatMessage msg)
        {
            List<Action<ChatMessage>> listeners;
            if (_channelListeners.TryGetValue(msg.Channel, out listeners))
            {
                // Listeners run in the order they were added.
                for (int i = 0; i < listeners.Count; i++)
                    listeners[i](msg);
            }
        }

        /// <summary>
        /// Skips the join if the channel is already active, or before the chat's first login (its
        /// OnConnected enters the player's alliance channel then); a join still in flight is not
        /// detected, so it can be requested twice.
        /// </summary>
        public void EnterAllianceChannel(long allianceId)
        {
            var channelName = _allianceChannelPrefix + allianceId;
            if (_chatConnection != null && !_activeChannels.Contains(channelName))
            {
                EnterChannel(channelName);
            }
        }
        
        public List<string> GetActiveChannels()
        {
            // Returns the internal list itself, not a copy; it changes as channels are joined and
            // left, and it is emptied on logout.
            return _activeChannels;
        }
        
        public int GetOnlineContacts(string channelName)
        {
            // Returns 0 before login and for any channel the connection has no user set for.
            if (_chatConnection != null && _chatConnection.ActiveUsersPerChannel.ContainsKey(channelName))
            {
                return _chatConnection.ActiveUsersPerChannel[channelName].Count;
            }

            return 0;
        }

        public string GetChatPlayerName(string user, string allianceTag)
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            // A null or empty tag gives the bare user name; otherwise the tag and the name go to
            // the alliance name-tag formatter.
            if (!string.IsNullOrEmpty(allianceTag))
            {
                return allianceSystem.AllianceHelper.GenericNameTag.Text(allianceTag, user);
            }
            else
            {
                return user;
            }
        }
    }
}
