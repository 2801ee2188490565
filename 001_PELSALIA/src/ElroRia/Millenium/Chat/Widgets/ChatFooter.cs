/*
 * Shows a footer with the newest few messages of one chat channel, that channel's online count, an
 * offline notice, a channel switcher, and buttons that open the chat and mail screens.
 * _screenOpenId is an index into the chat system's active channel list, and GetChannelName maps it
 * to a name, falling back to the region channel. A channel switch moves the message listener from
 * the old channel to the new one and then rebuilds the entries. Switches come from swipes on the
 * chat button, tab change events, and channel enter and leave events. AddListeners relies on
 * _chatSystem, which InitializeData sets.
 */
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Chat.Events;

namespace ElroRia.Millenium.Chat.Widgets
{
	/// <summary>
	/// Complete chat popup. Entry list which contains the latest chat messages and a button to open the chat window.
	/// </summary>
	public class ChatFooter : Widget<WidgetParameters>
	{
		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent MessagesList;

		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent ChatButton;

		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(ChatFooterChannel))]
		protected SlotContent ChatChannelState;

		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent OnlineContacts;

		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent OfflineDescription;

		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent MailButton;

		[UnityEngine.SerializeField]
		protected AssetReference ChatScreen;

		[UnityEngine.SerializeField]
		protected AssetReference MailsScreen;
		
		[UnityEngine.SerializeField]
		protected TextStyleConfig EntryTextStyle;

		/// <summary>
		/// Indexed by _screenOpenId when the chat button opens the screen, so it needs an entry for
		/// every channel index that can be shown.
		/// </summary>
		[UnityEngine.SerializeField]
		private List<AssetReference> _chatScreenTabs = new List<AssetReference>();

		/// <summary>
		/// The index of the shown channel in the active channel list; 0 is the first active
		/// channel.
		/// </summary>
		private int _screenOpenId;
		private ChatSystem _chatSystem;

		[UnityEngine.SerializeField]
		protected int MaxMessages = 3;

		/// <summary>
		/// The budget covers the player name plus the message text together, measured in
		/// characters.
		/// </summary>
		[UnityEngine.SerializeField]
		protected int MaxStringLength = 70;

		protected override IPromise InitializeData()
		{
			_chatSystem = Systems.Get<ChatSystem>();

			ChatButton.Parameters.Action = OnChatButtonClicked;
			// The initial count always comes from the region channel. Later it is updated per
			// shown channel.
			OnlineContacts.Parameters.Text = _chatSystem.GetOnlineContacts(_chatSystem.RegionChannelName).ToString();

			MailButton.Parameters.Action = OnMailButtonClicked;

			// Each step waits for the previous one, and the offline notice is handled before the
			// message list.
			return Promise.Sequence(
				ChatOfflineHandling,
				() => SpawnContentInLayout(MessagesList, MessagesList.Parameters),
				() => SpawnContentInLayout(ChatButton, ChatButton.Parameters),
				() => SpawnContentInLayout(OnlineContacts, OnlineContacts.Parameters),
				() => SpawnContentInLayout(ChatChannelState, null),
				() => SpawnContentInLayout(MailButton, MailButton.Parameters));
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			// The switcher visibility and the swipe callback need the spawned widgets, so they are
			// set here instead of in InitializeData. The chat button's content is used as a
			// ChatSwipeButton.
			ShowChatChannel();
			ChatButton.As<ChatSwipeButton>().OnChangeChannel = ChangeContent;
		}

		private void OnChatButtonClicked()
		{
			// Opens the chat screen on the tab that matches the channel index currently shown.
			EventsManager.SendEvent(new OpenScreen().Set(ChatScreen.AssetName,
				new ScreenWithTabsParameters().Set(_chatScreenTabs[_screenOpenId].AssetName)));
		}

		private void OnMailButtonClicked()
		{
			EventsManager.SendEvent(new OpenScreen().Set(MailsScreen.AssetName, new ScreenParameters()));
		}

		protected override void AddListeners()
		{
			_chatSystem.AddChannelListener(GetChannelName(_screenOpenId), ChannelListener, true);

			this.Listeners()
					.Add<ChatOnPresenceEvent>(OnChatOnPresenceEvent)
					.Add<ChatEnterChannelEvent>(OnChatEnterChannelEvent)
					.Add<ChatLeaveChannelEvent>(OnChatLeaveChannelEvent)
					.Add<ActiveChatTabChanged>(OnActiveChatTabChanged);
			base.AddListeners();
		}

		protected override void RemoveListeners()
		{
			// Looks the system up again instead of using the cached field, and skips the channel
			// removal when the system is unavailable.
			ChatSystem chatSystem = Systems.Get<ChatSystem>();

			if (chatSystem)
			{
				chatSystem.RemoveChannelListener(GetChannelName(_screenOpenId), ChannelListener);
			}

			base.RemoveListeners();
		}

		private void UpdateEntires()
		{
			EntryList messages = MessagesList.As<EntryList>();
			MessagesList.Parameters.EntriesParameters = new List<object>();
			var channelHistory = _chatSystem.GetChannelHistory(GetChannelName(_screenOpenId));
			var currentChatNode = channelHistory?.First;
			// Walks the history from First, taking at most MaxMessages nodes. Insert(0) reverses
			// their order: history A, B, C, D with a limit of 3 gives entries C, B, A.
			for (int index = 0; currentChatNode != null && index < MaxMessages; currentChatNode = currentChatNode.Next, index++)
			{
				ChatMessage chatMessage = currentChatNode.Value;
				string chatMessageText = CheckStringLength(chatMessage);
				MessagesList.Parameters.EntriesParameters.Insert(0, new ChatFooterMessageEntryParameters().Set(_chatSystem.GetChatPlayerName(chatMessage.User, chatMessage.AllianceTage), chatMessageText));
			}
			messages.UpdateData(MessagesList.Parameters);
		}

		/// <summary>
		/// The incoming message itself is ignored; the entries are rebuilt from the channel
		/// history.
		/// </summary>
		private void ChannelListener(ChatMessage chatMessage)
		{
			UpdateEntires();
		}

		private IPromise ChatOfflineHandling()
		{
			// When logged out, the notice is spawned. When logged in and the notice exists, it is
			// disposed; this also runs again after a channel is entered.
			if (!_chatSystem.LoggedIn)
			{
				return SpawnContentInLayout(OfflineDescription, OfflineDescription.Parameters);
			}

			if (_chatSystem.LoggedIn && OfflineDescription.contentInstance != null)
			{
				OfflineDescription.Dispose();
			}

			return Promise.Resolved();
		}

		private void ChangeContent(bool swipeRight)
		{
			// ChatFooterChannel works out the new index from the swipe direction.
			int screenOpenId = ChatChannelState.As<ChatFooterChannel>().ChangeState(swipeRight);
			ChangeContent(screenOpenId);
		}

		private void ChangeContent(int newScreenId)
		{
			// Does nothing when the index is unchanged, so the listener is never registered twice
			// on the same channel.
			if (newScreenId != _screenOpenId)
			{
				_chatSystem.RemoveChannelListener(GetChannelName(_screenOpenId), ChannelListener);
				_screenOpenId = newScreenId;
				_chatSystem.AddChannelListener(GetChannelName(_screenOpenId), ChannelListener, true);
				UpdateEntires();
				OnlineContacts.As<LabelWidget>().SetText(_chatSystem.GetOnlineContacts(GetChannelName(_screenOpenId)).ToString());
			}
		}

		private string CheckStringLength(ChatMessage msg)
		{
			// With MaxStringLength 70 and a 10-character name, the limit is 60, so a 75-character
			// text is cut to 60 characters plus " ...".
			int requiredStringLength = _chatSystem.GetChatPlayerName(msg.User, msg.AllianceTage).Length;
			int adjustedMaxLength = MaxStringLength - requiredStringLength;

			return msg.Text.Length > adjustedMaxLength 
				? msg.Text.Remove(adjustedMaxLength, msg.Text.Length - adjustedMaxLength) + " ..." 
				: msg.Text;
		}

		private void OnChatOnPresenceEvent(ChatOnPresenceEvent eventData)
		{
			// Only presence events for the shown channel update the count.
			if (GetChannelName(_screenOpenId) == eventData.ChannelName)
			{
				OnlineContacts.As<LabelWidget>().SetText(eventData.ActiveMemberCount.ToString());
			}
		}

		private void OnChatEnterChannelEvent(ChatEnterChannelEvent eventData)
		{
			ShowChatChannel();

			// In an alliance with more than one active channel, the footer switches to the
			// Alliance tab. Otherwise the listener is re-registered on whatever channel the
			// current index now names.
			if (Systems.Get<AllianceSystem>().IsPlayerInAlliance() && _chatSystem.GetActiveChannels().Count > 1)
			{				
				SetChannelState((int) ChatTab.Alliance);
			}
			else
			{				
				_chatSystem.RemoveChannelListener(GetChannelName(_screenOpenId), ChannelListener);				
				_chatSystem.AddChannelListener(GetChannelName(_screenOpenId), ChannelListener, true);
			}
			ChatOfflineHandling();
		}

		private void OnChatLeaveChannelEvent(ChatLeaveChannelEvent eventData)
		{
			ShowChatChannel();
			// Moves the listener to the first channel. The left channel is already out of the
			// active list, so the listener sits on it when it was the one shown, else on the
			// current index's channel.
			_chatSystem.RemoveChannelListener(eventData.ChannelName, ChannelListener);
			_chatSystem.RemoveChannelListener(GetChannelName(_screenOpenId), ChannelListener);
			_screenOpenId = 0;
			_chatSystem.AddChannelListener(GetChannelName(_screenOpenId), ChannelListener, true);
			UpdateEntires();

			if (ChatChannelState.contentInstance)
			{
				ChatChannelState.As<ChatFooterChannel>().ResetChannel();
			}
		}

		private void OnActiveChatTabChanged(ActiveChatTabChanged eventData)
		{
			SetChannelState((int) eventData.ChatChannelType);
		}

		private string GetChannelName(int index)
		{
			List<string> channels = _chatSystem.GetActiveChannels();

			// An out-of-range index falls back to the region channel. For example, index 2 with
			// two active channels gives RegionChannelName.
			return (channels.Count > 0) && (index >= 0) && (channels.Count > index) ? channels[index] : _chatSystem.RegionChannelName;
		}

		private void ShowChatChannel()
		{
			// The switcher is visible only when more than one channel is active.
			if (_chatSystem.GetActiveChannels().Count > 1)
			{
				ChatChannelState.As<ChatFooterChannel>().Visible = true;
			}
			else if (_chatSystem.GetActiveChannels().Count <= 1)
			{
				ChatChannelState.As<ChatFooterChannel>().Visible = false;
			}
		}

		private void SetChannelState(int screenOpenId)
		{
			// The switcher state is updated first, then the content. ChangeContent ignores the
			// call when the index is already shown.
			ChatChannelState.As<ChatFooterChannel>().ChangeState(screenOpenId);
			ChangeContent(screenOpenId);
		}
	}
}
