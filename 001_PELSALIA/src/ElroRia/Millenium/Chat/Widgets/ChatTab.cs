using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.Chat.Widgets
{
    /// <summary>
    /// A tab of the chat screen: the messages of one channel (its history first, then each new
    /// one as it arrives) and the field to write to it. A subclass names the channel, the header
    /// and which tab it is.
    /// </summary>
    public abstract class ChatTab : TabWidget<WidgetParameters>
    {
        /// <summary>
        /// The alliance tab's index among the chat channels (the region channel is 0).
        /// </summary>
        public const ChatChannelType Alliance = ChatChannelType.AllianceChat;

        [SerializeField]
        [SlotConstrain(typeof(Widget))]
        protected SlotContent Header;

        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent MessagesList;

        [SerializeField]
        [SlotConstrain(typeof(InputFieldWidget))]
        protected InputFieldSlotContent MessageInput;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent SendButton;

        protected string ChannelName;

        private ChatSystem _chatSystem;
        private long _messagesReceived;
        private bool _receivingHistory;

        protected abstract void SetChannelName();

        protected abstract ChatTabHeaderParameters GetChatHeaderParameters();

        protected abstract void SendActiveChatTabChanged();

        protected override IPromise InitializeData()
        {
            _chatSystem = Systems.Get<ChatSystem>();
            SetChannelName();
            SendButton.Parameters.Action = OnSendClicked;
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(Header, GetChatHeaderParameters()),
                () => SpawnContentInLayout(MessagesList, MessagesList.Parameters),
                () => SpawnContentInLayout(MessageInput, MessageInput.Parameters),
                () => SpawnContentInLayout(SendButton, SendButton.Parameters));
        }

        public override IPromise Activate()
        {
            SendActiveChatTabChanged();
            return base.Activate();
        }

        /// <summary>
        /// Listens to the channel, its history first.
        /// </summary>
        protected override void AddListeners()
        {
            // The screen is reused: its last opening's rows go before the history is replayed, and
            // a tab without a channel (no alliance) shows none.
            MessagesList.Parameters.EntriesParameters = new List<object>();
            if (!string.IsNullOrEmpty(ChannelName))
            {
                _receivingHistory = true;
                _chatSystem.AddChannelListener(ChannelName, OnMessage, true);
                _receivingHistory = false;
            }
            UpdateList();
            UpdatesManager.AddUpdate(UpdateTimeStamps, this);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            ChatSystem chatSystem = Systems.Get<ChatSystem>();
            if (chatSystem && !string.IsNullOrEmpty(ChannelName))
                chatSystem.RemoveChannelListener(ChannelName, OnMessage);
            UpdatesManager.RemoveUpdate(UpdateTimeStamps);
            base.RemoveListeners();
        }

        /// <summary>
        /// Writes the field's text to the channel and empties the field.
        /// </summary>
        public void SendMessage(string text)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(ChannelName))
                return;
            _chatSystem.SendMessage(text, ChannelName);
        }

        private void OnSendClicked()
        {
            InputFieldWidget input = MessageInput.As<InputFieldWidget>();
            SendMessage(input.InputText);
            input.InputText = string.Empty;
        }

        private void OnMessage(ChatMessage message)
        {
            var entry = new ChatTextBodyParameters
            {
                Name = _chatSystem.GetChatPlayerName(message.User, message.AllianceTage),
                PlayerId = message.PlayerId,
                IsOwnMessage = message.User == Systems.Get<AccountSystem>().PlayerName,
                TextBody = message.Text,
                OriginalTextBody = message.Text,
                Date = message.Date,
                MessageIdPerSession = ++_messagesReceived
            };
            // The history arrives newest first, so each of its messages goes in front; a new
            // message goes to the end.
            List<object> entries = MessagesList.Parameters.EntriesParameters;
            if (_receivingHistory)
                entries.Insert(0, entry);
            else
            {
                entries.Add(entry);
                UpdateList();
            }
        }

        private void UpdateList()
        {
            if (MessagesList.contentInstance != null)
                MessagesList.As<EntryList>().UpdateData(MessagesList.Parameters);
        }

        /// <summary>
        /// Each frame while the tab listens, the entries' times follow the clock ("N s ago", then
        /// minutes...); an entry's label is written only when its text changes.
        /// </summary>
        private void UpdateTimeStamps()
        {
            EntryList list = MessagesList.contentInstance != null ? MessagesList.As<EntryList>() : null;
            for (int i = 0; list != null && i < list.GetEntryCount(); i++)
                ((ChatEntry)list.GetEntryWidget(i)).OnTimeStampsUpdated();
        }
    }
}
