using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Com.Elroria.Millennium.Protobuf.Account;
using System.Linq;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Chat;
using ElroRia.Millenium.Chat.Widgets;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using GameServer;
using PELSALIA.Millennium.Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Millennium.Tests
{
	/// <summary>
	/// Chat over the game's MatriX connection with the shipped chat settings, against the local
	/// chat server (prosody, started by chat/start.sh) and the game-server stand-in, which makes a
	/// player's chat account on the game's chat registration check.
	/// </summary>
	[Collection("Engine")]
	public class ChatTests : IDisposable
	{
		private readonly string _save = Path.Combine(Path.GetTempPath(), "chat-tests-" + Guid.NewGuid().ToString("N"));
		// The chat server and its region channels are shared by every server on the machine (other
		// tests' and plays', in region 1): the players of this one are in a region of their own.
		private readonly Server _server = GameStart.StartServer(System.Security.Cryptography.RandomNumberGenerator.GetInt32(2, 20));

		public ChatTests()
		{
			GameStart.Restart();
		}

		public void Dispose()
		{
			GameStart.Restart();
			_server.Stop();
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		[Fact]
		public void RegisteredPlayerEntersAChannelSeesItsActiveUsersAndItsMessageArrives()
		{
			ISendCommand network = StartAndConnect(_server, _save);
			ChatConfig config = Resources.Load<ChatConfig>("ChatConfig");
			Assert.Equal(string.Empty, config.LicenseKey);

			// First login: the chat server has no account yet (or one with an older password), so
			// the game asks its server to register it and logs in again.
			PlayerState alice = _server.World.Register("device-a", null, "pw", "en", "US");
			LogIn(network, alice);
			string password = ChatPassword(alice);
			var aliceChat = new MatriXChatConnection(config);
			bool authError = false;
			aliceChat.SetOnAuthErrorListener(() => authError = true);
			IPromise refused = aliceChat.Connect(alice.Id.ToString(), password, "Alice");
			GameStart.RunUntil(() => refused.State != Statuses.Pending);
			Assert.Equal(Statuses.Rejected, refused.State);
			Assert.True(authError);
			Assert.False(aliceChat.IsConnected);

			bool? registered = null;
			Action<ServerChatRegistrationCheckedEvent> onChecked = e => registered = e.WasSuccessful;
			EventsManager.AddListener(onChecked);
			try
			{
				IPromise check = network.SendCommand(new ChatRegistrationCheckCommand(password));
				GameStart.RunUntil(() => check.State != Statuses.Pending);
				Assert.Equal(Statuses.Resolved, check.State);
				Assert.True(registered);
			}
			finally
			{
				EventsManager.RemoveListener(onChecked);
			}
			Connect(aliceChat, alice.Id.ToString(), password, "Alice");

			PlayerState bob = _server.World.Register("device-b", null, "pw", "en", "US");
			Assert.True(ChatHandlers.RegisterChatAccount(bob.Id.ToString(), ChatPassword(bob)));
			var bobChat = new MatriXChatConnection(config);
			Connect(bobChat, bob.Id.ToString(), ChatPassword(bob), "Bob");

			string channel = "region" + Guid.NewGuid().ToString("N");
			Enter(aliceChat, channel);
			Enter(bobChat, channel);
			GameStart.RunUntil(() => aliceChat.ActiveUsersPerChannel[channel].Count == 2);
			Assert.Equal(new[] { "Alice", "Bob" }, Sorted(aliceChat.ActiveUsersPerChannel[channel].ToArray()));

			ChatMessage received = null;
			bobChat.SetOnMessageReceivedListener(m => received = m);
			aliceChat.SendMessage(channel, "Hello <alliance> & friends");
			GameStart.RunUntil(() => received != null);
			Assert.Equal(channel, received.Channel);
			Assert.Equal("Alice", received.User);
			Assert.Equal("Hello <alliance> & friends", received.Text);

			// Bob leaves: Alice sees one user left.
			bobChat.LeaveChannel(channel);
			GameStart.RunUntil(() => aliceChat.ActiveUsersPerChannel[channel].Count == 1);
			aliceChat.Dispose();
			bobChat.Dispose();
		}

		[Fact]
		public void AfterTheGamesLogin_ChatSignsUpEntersTheRegionChannel_AndTheMessagesGoBothWays_ASendersAvatarOpensItsProfile()
		{
			GameStart.StartAndLogIn(_server, _save);
			var chat = Systems.Get<ChatSystem>();
			PlayerState player = _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
			// The region channel is the one of the player's base, which the login queries.
			int home = _server.World.BaseOf(player).Position.RegionId;
			GameStart.RunUntil(() => Systems.Get<WorldMapSystem>().PlayerBasePosition.RegionId == home);
			string region = chat.RegionChannelName;
			// The chat logs in by itself after the game's login: refused at first (no chat account
			// yet), then the registration check with the game server, then the login again, and the
			// region channel.
			GameStart.RunUntil(() => chat.LoggedIn && chat.GetActiveChannels().Contains(region), 20);

			PlayerState bob = _server.World.Register("device-b", null, "pw", "en", "US");
			Assert.True(ChatHandlers.RegisterChatAccount(bob.Id.ToString(), ChatPassword(bob)));
			var bobChat = new MatriXChatConnection(chat.ChatConfig);
			Connect(bobChat, bob.Id.ToString(), ChatPassword(bob), "Bob");
			Enter(bobChat, region);
			GameStart.RunUntil(() => chat.GetOnlineContacts(region) == 2);

			ChatMessage toBob = null;
			// Past the room's history of earlier visits, which reaches Bob after he entered.
			bobChat.SetOnMessageReceivedListener(m => toBob = m.PlayerId == player.Id ? m : toBob);
			chat.SendMessage("Anyone near the river?", region);
			GameStart.RunUntil(() => toBob != null);
			Assert.Equal(new[] { player.Name, "Anyone near the river?" }, new[] { toBob.User, toBob.Text });

			bobChat.SendMessage(region, "Yes");
			GameStart.RunUntil(() => chat.GetChannelHistory(region)?.First.Value.Text == "Yes");
			Assert.Equal("Bob", chat.GetChannelHistory(region).First.Value.User);
			// The HUD's chat footer lists the region channel's messages, the newest last (the room keeps
			// the lines of earlier visitors to the region before them).
			Func<ChatFooterMessageEntry> last = () => GameStart.Shown<ChatFooter>()?.GetComponentsInChildren<ChatFooterMessageEntry>().LastOrDefault(e => e.IsInitialized);
			GameStart.RunUntil(() => last()?.Model.Text == "Yes");
			Assert.Equal(new[] { "Anyone near the river?", "Yes" }, GameStart.Shown<ChatFooter>().GetComponentsInChildren<ChatFooterMessageEntry>().Select(e => e.Model.Text).TakeLast(2));

			// The chat screen opens on the region tab; the avatar of Bob's line opens Bob's profile.
			GameStart.Press(GameStart.Shown<ChatFooter>().GetComponentInChildren<ChatSwipeButton>());
			ChatEntryAvatar avatar = null;
			GameStart.RunUntil(() => (avatar = GameStart.Shown<RegionChatTab>()?.GetComponentsInChildren<ChatEntryAvatar>().LastOrDefault(a => a.IsInitialized)) != null);
			GameStart.Press(avatar.GetComponentInLayoutSlot<Widget>("AvatarButton"));
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.PlayerProfile.PlayerProfileHeader>()?.Model.PlayerNameText == bob.Name);
			bobChat.Dispose();
		}

		[Fact]
		public void TheFoundersAllianceChatTab_SendsToTheAllianceChannel_AndShowsTheMembersAnswer()
		{
			GameStart.StartAndLogIn(_server, _save);
			var alliances = Systems.Get<AllianceSystem>();
			var chat = Systems.Get<ChatSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Riders", "", 1, 7001, "RDR"));
			GameStart.RunUntil(() => alliances.PlayerAlliance != null && alliances.PlayerAlliance.AllianceName == "Riders");
			// The founding's dialog, closed with the back key.
			DialogWithDynamicLabel founded = null;
			GameStart.RunUntil(() => (founded = GameStart.Shown<DialogWithDynamicLabel>()) != null);
			Input.PressKey(KeyCode.Escape);
			GameStart.RunUntil(() => !founded.gameObject.activeInHierarchy);
			string channel = "alliance_" + alliances.AllianceId;
			// The chat, logged in after the game's login, enters the new alliance's channel.
			GameStart.RunUntil(() => chat.GetActiveChannels().Contains(channel), 20);

			PlayerState bob = _server.World.Register("device-b", null, "pw", "en", "US");
			_server.World.AddMember(_server.World.FindAlliance(alliances.AllianceId), bob, World.LowestRank);
			Assert.True(ChatHandlers.RegisterChatAccount(bob.Id.ToString(), ChatPassword(bob)));
			var bobChat = new MatriXChatConnection(chat.ChatConfig);
			Connect(bobChat, bob.Id.ToString(), ChatPassword(bob), "Bob");
			Enter(bobChat, channel);

			// The HUD's chat button opens the chat screen on the alliance tab.
			GameStart.Press(GameStart.Shown<ChatFooter>().GetComponentInChildren<ChatSwipeButton>());
			GameStart.RunUntil(() => GameStart.Shown<AllianceChatTab>()?.GetComponent<Canvas>().enabled == true);
			Widget tab = GameStart.Shown<AllianceChatTab>();
			ChatMessage toBob = null;
			bobChat.SetOnMessageReceivedListener(m => toBob = m);
			tab.GetComponentInChildren<InputFieldWidget>().InputText = "Form up at the bridge";
			tab.GetComponentInChildren<DefaultButtonWidget>().GetComponent<Button>().onClick.Invoke();
			GameStart.RunUntil(() => toBob != null);
			Assert.Equal(new[] { channel, "Form up at the bridge" }, new[] { toBob.Channel, toBob.Text });
			Assert.Equal(string.Empty, tab.GetComponentInChildren<InputFieldWidget>().InputText);

			bobChat.SendMessage(channel, "On my way");
			Func<string[]> shown = () => tab.GetComponentsInChildren<ChatEntryMessage>().Select(m => m.GetSlot("Text").GetComponentInChildren<TMPro.TextMeshProUGUI>()?.text).ToArray();
			GameStart.RunUntil(() => shown().Length == 2 && shown()[1] != null);
			// A message goes through the label's localization, as every label text does.
			var localization = Systems.Get<LocalizationSystem>();
			Assert.Equal(new[] { localization.Text("Form up at the bridge"), localization.Text("On my way") }, shown());
			// The lines' times follow the clock while the tab is open: the first line, as if sent two minutes ago.
			ChatEntryMessage first = tab.GetComponentInChildren<ChatEntryMessage>();
			first.Model.Date = first.Model.Date.AddMinutes(-2);
			GameStart.RunUntil(() => first.GetSlot("Date").GetComponentInChildren<TMPro.TextMeshProUGUI>().text == "2 min ago");

			// Closed with the back key and opened again, the tab shows each line once, in order.
			Input.PressKey(KeyCode.Escape);
			GameStart.RunUntil(() => !tab.IsInitialized);
			GameStart.Press(GameStart.Shown<ChatFooter>().GetComponentInChildren<ChatSwipeButton>());
			GameStart.RunUntil(() => (tab = GameStart.Shown<AllianceChatTab>())?.GetComponent<Canvas>().enabled == true && shown().All(t => t != null));
			Assert.Equal(new[] { localization.Text("Form up at the bridge"), localization.Text("On my way") }, shown());
			bobChat.Dispose();
		}

		[Fact]
		public void APlayerEnteringAChannelAfterItEmptied_GetsItsEarlierLines()
		{
			StartAndConnect(_server, _save);
			ChatConfig config = Resources.Load<ChatConfig>("ChatConfig");
			PlayerState alice = _server.World.Register("device-a", null, "pw", "en", "US");
			PlayerState bob = _server.World.Register("device-b", null, "pw", "en", "US");
			Assert.True(ChatHandlers.RegisterChatAccount(alice.Id.ToString(), ChatPassword(alice)));
			Assert.True(ChatHandlers.RegisterChatAccount(bob.Id.ToString(), ChatPassword(bob)));
			string channel = "region" + Guid.NewGuid().ToString("N");

			var aliceChat = new MatriXChatConnection(config);
			Connect(aliceChat, alice.Id.ToString(), ChatPassword(alice), "Alice");
			Enter(aliceChat, channel);
			aliceChat.SendMessage(channel, "Anyone near the ford?");
			aliceChat.LeaveChannel(channel);
			aliceChat.Dispose();

			// Bob alone in the channel: its earlier line comes with the history the game asks for.
			var bobChat = new MatriXChatConnection(config);
			ChatMessage received = null;
			bobChat.SetOnMessageReceivedListener(m => received = m);
			Connect(bobChat, bob.Id.ToString(), ChatPassword(bob), "Bob");
			Enter(bobChat, channel);
			Assert.Equal(new[] { "Bob" }, bobChat.ActiveUsersPerChannel[channel].ToArray());
			GameStart.RunUntil(() => received != null);
			Assert.Equal(new[] { channel, "Alice", "Anyone near the ford?" }, new[] { received.Channel, received.User, received.Text });
			bobChat.Dispose();
		}

		[Fact]
		public void ChatRegistrationIsRefusedWithoutLoginOrWithAnotherPassword()
		{
			ISendCommand network = StartAndConnect(_server, _save);
			PlayerState player = _server.World.Register("device-c", null, "pw", "en", "US");

			IPromise anonymous = network.SendCommand(new ChatRegistrationCheckCommand(ChatPassword(player)));
			GameStart.RunUntil(() => anonymous.State != Statuses.Pending);
			Assert.Equal(Statuses.Rejected, anonymous.State);

			LogIn(network, player);
			IPromise wrong = network.SendCommand(new ChatRegistrationCheckCommand("not-the-session-token"));
			GameStart.RunUntil(() => wrong.State != Statuses.Pending);
			Assert.Equal(Statuses.Rejected, wrong.State);
		}

		/// <summary>A started game past its first start (the device's own player logged in), its network.</summary>
		internal static ISendCommand StartAndConnect(Server server, string save)
		{
			GameStart.StartAndLogIn(server, save);
			return Systems.Get<CoreNetworkSystem>();
		}

		internal static void LogIn(ISendCommand network, PlayerState player)
		{
			IPromise login = network.SendCommand(new TokenLogin(player.Id, player.AuthenticationToken));
			GameStart.RunUntil(() => login.State != Statuses.Pending);
			Assert.Equal(Statuses.Resolved, login.State);
		}

		private static string ChatPassword(PlayerState player)
		{
			return player.AuthenticationToken.Substring(0, Math.Min(32, player.AuthenticationToken.Length));
		}

		private static void Connect(IChatConnection chat, string login, string password, string nickname)
		{
			IPromise connected = chat.Connect(login, password, nickname);
			GameStart.RunUntil(() => connected.State != Statuses.Pending);
			Assert.Equal(Statuses.Resolved, connected.State);
			Assert.True(chat.IsConnected);
		}

		private static void Enter(IChatConnection chat, string channel)
		{
			IPromise entered = chat.EnterChannel(channel, string.Empty);
			GameStart.RunUntil(() => entered.State != Statuses.Pending);
			Assert.Equal(Statuses.Resolved, entered.State);
		}

		private static string[] Sorted(string[] names)
		{
			Array.Sort(names, StringComparer.Ordinal);
			return names;
		}

		/// <summary>
		/// The login with the session token, until the game's LoginCommand comes into the build.
		/// </summary>
		internal sealed class TokenLogin : ClientServerCommand<LoginRequest, LoginResponse>
		{
			public TokenLogin(long playerId, string token) : base((int)GooglePlayServicesAccountHandlingMessageCode.ACC_MSGID_LOGIN_REQ)
			{
				Request.PlayerId = playerId;
				Request.AuthenticationToken = token;
			}

			public override void ProcessResponse(LoginResponse response)
			{
				if (response.Error != null)
					throw new ElroRia.Moonshots.Millenium.Network.Exceptions.CommandException(response.Error, MessageId);
			}
		}
	}
}
