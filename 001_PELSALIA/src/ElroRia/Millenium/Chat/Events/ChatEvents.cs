/*
 * Defines the event types that the chat system and the chat widgets send through EventsManager.
 * Each Set stores its arguments and returns the same instance, so a caller can build and send an
 * event in one expression, such as new ChatEnterChannelEvent().Set(name). The login, registration
 * and tab events sit in the PELSALIA.Millennium namespace; the connection, channel and presence
 * events sit in the chat events namespace.
 */
using ElroRia.Millenium.Chat;
using ElroRia.Millenium.Chat.Widgets;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Chat.Events
{
    public class ChatConnectedEvent : GameEvent
    {
    }

    public class ChatDisconnectedEvent : GameEvent
    {
    }

    public class ChatEnterChannelEvent : GameEvent
    {
        public string ChannelName { get; private set; }
        
        public ChatEnterChannelEvent Set(string channelName)
        {
            ChannelName = channelName;
            return this;
        }
    }

    public class ChatLeaveChannelEvent : GameEvent
    {
        public string ChannelName { get; private set; }
        
        public ChatLeaveChannelEvent Set(string channelName)
        {
            ChannelName = channelName;
            return this;
        }
    }

    public class ChatOnPresenceEvent : GameEvent
    {
        public string ChannelName { get; private set; }
        public int ActiveMemberCount { get; private set; }
        
        /// <summary>
        /// The member count is 0 when only a channel name is given.
        /// </summary>
        public ChatOnPresenceEvent Set(string channelName, int activeMemberCount = 0)
        {
            ChannelName = channelName;
            ActiveMemberCount = activeMemberCount;
            return this;
        }
    }
}

namespace PELSALIA.Millennium
{
    public class ChatDoLoginEvent : GameEvent
    {
    }
    
    public class ChatRegistrationCheckEvent : GameEvent
    {
        /// <summary>
        /// Holds the auth token after ChatSystem.OnAuthError has cut it to the maximum password
        /// length.
        /// </summary>
        public string Password { get; private set; }
        
        public ChatRegistrationCheckEvent Set(string password)
        {
            Password = password;
            return this;
        }
    }

    public class ServerChatRegistrationCheckedEvent : GameEvent
    {
        /// <summary>
        /// ChatSystem starts its delayed login retry on this event without reading this flag.
        /// </summary>
        public bool WasSuccessful { get; private set; }
        
        public ServerChatRegistrationCheckedEvent Set(bool wasSuccessful)
        {
            WasSuccessful = wasSuccessful;

            return this;
        }
    }

    public class ToggleChatMessageTranslationEvent : GameEvent
    {
        public long MessageId { get; private set; }
        public bool ShowsTranslation { get; private set; }

        public ToggleChatMessageTranslationEvent Set(long messageId, bool showsTranslation)
        {
            MessageId = messageId;
            ShowsTranslation = showsTranslation;

            return this;
        }
    }

    /// <summary>
    /// AllianceChatTab's SendActiveChatTabChanged sends this with ChatChannelType.AllianceChat.
    /// </summary>
    public class ActiveChatTabChanged : GameEvent
    {
        public ChatChannelType ChatChannelType { get; private set; }

        public ActiveChatTabChanged Set(ChatChannelType chatChannelType)
        {
            ChatChannelType = chatChannelType;
            return this;
        }
    }
}
