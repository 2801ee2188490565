/*
 * Drives the client's mail features end to end against a Server started in the same process. The
 * tests set up state directly on the server's World, such as players, mails, alliances and
 * marches. They then act through the client's screens, EventsManager events or raw network
 * commands, and wait with GameStart.RunUntil until the client's MailSystem and the server's
 * PlayerState agree. The constructor restarts the engine, registers a second player, logs the
 * client in and keeps its network system and server-side player. Dispose restarts the engine,
 * stops the server and removes the save folder. The helpers open the compose and mails screens,
 * replay a race between two opened mails under the world lock, and assert that a command is
 * resolved or rejected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Network.Events;
using ElroRia.Millenium.Mail;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Millenium.Mail.Widgets;
using ElroRia.Millenium.UI.Widgets.Dialogs;
using PELSALIA.Millennium;
using UnityEngine.UI;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using GameServer;
using UnityEngine;
using Xunit;
using static Millennium.Tests.GameStart;
using MoonshotsShared.UI.Widgets.CheckBox;
using Object = UnityEngine.Object;
using MailEntry = ElroRia.Millenium.Mail.Widgets.MailEntry;

namespace Millennium.Tests
{
	/// <summary>
	/// Player mail through the game's mail commands (from Start's set-up), against the game-server
	/// stand-in; the other player's part is played on the server's World.
	/// </summary>
	[Collection("Engine")]
	public class MailTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own save folder. The
		/// "N" format gives 32 hex digits with no hyphens. StartAndLogIn reuses this folder for
		/// every later login within the same test, and Dispose deletes it.
		/// </summary>
		private readonly string _save = Path.Combine(Path.GetTempPath(), "mail-tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Field initializers run before the constructor body, so the server is already running
		/// when GameStart.Restart is called.
		/// </summary>
		private readonly Server _server = GameStart.StartServer();
		/// <summary>
		/// Taken from CoreNetworkSystem after login. Send and Refused use it to push commands past
		/// the UI and read the promise's final state.
		/// </summary>
		private readonly ISendCommand _network;
		/// <summary>
		/// The server's record of the account the client logged in as. Tests read its mails,
		/// reports and flags to check what the client's actions did on the server.
		/// </summary>
		private readonly PlayerState _player;
		/// <summary>
		/// Registered before the client logs in, so the friend already exists on the server when
		/// the client starts.
		/// </summary>
		private readonly PlayerState _friend;

		public MailTests()
		{
			// Clears engine state left by an earlier test. The "Engine" collection keeps these
			// tests from running in parallel, so only one test uses the engine at a time.
			GameStart.Restart();
			// The friend exists only on the server's World and has no client of its own. Its part
			// in the tests is played through World and MailHandlers calls, or through a raw device
			// connection.
			_friend = _server.World.Register("device-friend", null, "pw", "en", "US");
			// Starts the client with this test's save folder and waits for the login to finish.
			// Several tests call it again later to begin a new session for the same account.
			GameStart.StartAndLogIn(_server, _save);
			// Systems are only available after the client has started, so this lookup must come
			// after StartAndLogIn.
			_network = Systems.Get<CoreNetworkSystem>();
			// Pairs the client's account id with the server's PlayerState, so assertions can look
			// at both sides of the same player.
			_player = _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
		}

		/// <summary>
		/// Restarts the engine first and then stops the server. The save folder is deleted
		/// recursively, but only if it was created.
		/// </summary>
		public void Dispose()
		{
			GameStart.Restart();
			_server.Stop();
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		[Fact]
		public void PlayerWritesAMailOnTheComposeScreen_RefusalsShowOnce_ItReachesTheReceiverAndTheSendersInboxAndTheScreenCloses()
		{
			// The ScreenManager is kept so that the compose screen's closing can be seen at the
			// end.
			var screens = Object.FindObjectOfType<ScreenManager>();
			// Opening with the friend's name fills the receiver field, which the assertion below
			// checks.
			MailComposeScreen screen = OpenCompose(_friend.Name);
			InputFieldWidget[] fields = screen.GetComponentsInChildren<InputFieldWidget>();   // receiver, subject, text
			Assert.Equal(_friend.Name, fields[0].InputText);

			// A position added through the coordinates dialog shows among the attachments and goes with the mail.
			Press(screen.GetComponentsInChildren<DefaultButtonWidget>().Single(b => b.transform.parent.name == "AddCoordinates"));
			// RunUntil keeps the engine running until the condition holds, so the dialog opened by
			// the button press has time to appear.
			GameStart.RunUntil(() => Shown<DialogWithRegionCoordinates>() != null);
			// Fields 1 and 2 take X and Y. Field 0 is left untouched, and the label checked below
			// shows it holding the player's own region.
			UnityEngine.UI.InputField[] tile = Shown<DialogWithRegionCoordinates>().GetComponentsInChildren<UnityEngine.UI.InputField>();
			tile[1].text = "390";
			tile[2].text = "395";
			// Confirming the dialog adds the position as an attachment of the mail being written.
			Press(Shown<DialogWithRegionCoordinates>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => screen.GetComponentInChildren<MailAttachmentEntry>() != null);
			// The label is built as "K:" + region + " X:" + x + " Y:" + y. With region 3, for
			// example, it reads "K:3 X:390 Y:395".
			Assert.Contains(screen.GetComponentInChildren<MailAttachmentEntry>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), label => label.text == "K:" + _player.RegionId + " X:390 Y:395");

			// Subject and text are filled before the receiver is cleared, so the empty receiver is
			// the only reason for the first refusal.
			fields[1].InputText = "Supplies";
			fields[2].InputText = "Wagons leave at noon";
			// No receiver: refused on the device, the server is not asked.
			fields[0].InputText = "";
			// The send button is reached through the title bar and triggered through its onClick.
			// The same Button is clicked for all three attempts.
			Button send = screen.GetComponentInChildren<MailScreenTitleBar>().GetButton().GetComponent<Button>();
			send.onClick.Invoke();
			GameStart.RunUntil(() => Shown<DialogWithLabel>() != null);
			// The dialog's only button is pressed, and the test then waits for the dialog to close
			// before the next attempt.
			Press(Shown<DialogWithLabel>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<DialogWithLabel>() == null);
			// An unknown receiver: the server's refusal names him in the game's dialog, once (one OK closes it).
			fields[0].InputText = "Nobody";
			send.onClick.Invoke();
			// IsInitialized is also awaited, so the dialog's label already holds the server's
			// message when it is read.
			GameStart.RunUntil(() => Shown<DialogWithLabel>() != null && Shown<DialogWithLabel>().IsInitialized);
			Assert.Contains(Shown<DialogWithLabel>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), label => label.text == "No player is called Nobody.");
			Press(Shown<DialogWithLabel>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<DialogWithLabel>() == null);
			// With a known receiver the send succeeds, and the compose screen closes by itself.
			fields[0].InputText = _friend.Name;
			send.onClick.Invoke();
			GameStart.RunUntil(() => !screens.IsScreenActive("MailComposeScreen"));
			// Assert.Single also proves the two refused attempts delivered nothing to the friend.
			GameServer.MailEntry received = Assert.Single(_friend.Mails);
			// Sender, subject and text are compared as a single array, so a failure shows all
			// three values together.
			Assert.Equal(new object[] { _player, "Supplies", "Wagons leave at noon" }, new object[] { received.Thread.Messages[0].Sender, received.Thread.Subject, received.Thread.Messages[0].Text });
			// The attached position arrives as the message's only coordinate, keeping the X and Y
			// typed into the dialog.
			Assert.Equal(new[] { 390, 395 }, new[] { received.Thread.Messages[0].Coordinates.Single().TilePosition.X, received.Thread.Messages[0].Coordinates.Single().TilePosition.Y });
			// The sender's inbox holds the new thread too, without a login.
			GameStart.RunUntil(() => Systems.Get<MailSystem>().GetMailsByType(Category.Inbox).Count == 1);
			Assert.Equal(received.Thread.Id, Systems.Get<MailSystem>().GetMailsByType(Category.Inbox)[0].MailId);
		}

		[Fact]
		public void PlayerRepliesFromTheDetailsScreen_TheAnswerJoinsTheThreadTheScreenShows()
		{
			// MailHandlers.Deliver is used because the client is already logged in and must be
			// told about the mail. Other tests use World.SendMail and then log in again.
			MailThread thread = MailHandlers.Deliver(_server, _friend, new List<PlayerState> { _player }, "Supplies", "Need wood", Category.Inbox);
			var screens = Object.FindObjectOfType<ScreenManager>();
			// Only one inbox entry exists. Its DefaultButtonWidget is the entry's "Open" button.
			Press(Assert.Single(OpenTheInbox().GetComponentsInChildren<MailEntry>()).GetComponentInChildren<DefaultButtonWidget>());
			// The screen being active is not enough: the test also waits for a message entry,
			// which appears once the thread's content has reached the client.
			GameStart.RunUntil(() => screens.IsScreenActive("MailDetailsScreen") && Object.FindObjectOfType<MailDetailsScreen>().GetComponentInChildren<MailMessageEntry>() != null);
			var details = Object.FindObjectOfType<MailDetailsScreen>();
			// Two newer mails come while it is open: it is the third of three.
			MailThread[] newer = { MailHandlers.Deliver(_server, _friend, new List<PlayerState> { _player }, "Tools", "Need saws", Category.Inbox),
				MailHandlers.Deliver(_server, _friend, new List<PlayerState> { _player }, "Stone", "Need stone", Category.Inbox) };
			// The open details screen counts the two newer mails. The first mail is now the
			// oldest, third of three.
			GameStart.RunUntil(() => details.Model.AllMailCount == 3);
			// Starring the mail saves it, which the test then checks on the server copy.
			Press(details.GetComponentInChildren<MailSubjectWidget>().GetComponentInChildren<ExpandingButton>());   // the star
			GameStart.RunUntil(() => _player.FindMail(thread.Id).Saved);
			// Its reply button: the compose screen, addressed to the sender.
			Press(details.transform.Find("Reply").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => screens.IsScreenActive("MailComposeScreen") && Object.FindObjectOfType<MailComposeScreen>().IsInitialized);
			var screen = Object.FindObjectOfType<MailComposeScreen>();
			InputFieldWidget[] fields = screen.GetComponentsInChildren<InputFieldWidget>();
			// A reply is addressed to the original sender, filling the receiver field with the
			// friend's name.
			Assert.Equal(_friend.Name, fields[0].InputText);

			// Only the text is typed. The subject field keeps whatever the reply screen put there.
			fields[2].InputText = "Sending two carts";
			screen.GetComponentInChildren<MailScreenTitleBar>().GetButton().GetComponent<Button>().onClick.Invoke();
			// thread is the server's own MailThread object, so the reply appears as its second
			// message once the server has handled it.
			GameStart.RunUntil(() => thread.Messages.Count == 2 && !screens.IsScreenActive("MailComposeScreen"));
			Assert.Equal(new object[] { _player, "Sending two carts" }, new object[] { thread.Messages[1].Sender, thread.Messages[1].Text });
			// The details screen stays on the answered mail (now the newest) and its thread shows the answer too; the newer mails stay unread.
			GameStart.RunUntil(() => details.GetComponentsInChildren<MailMessageEntry>().Length == 2);
			// Before the reply the thread was at index 2 of 3. Answering made it the newest, so
			// the details screen now selects it at index 0 and keeps its id.
			Assert.Equal(new object[] { thread.Id, 0 }, new object[] { details.Model.SelectedMail.MailId, details.Model.SelectedIndex });
			// Replying must not mark the two newer mails as read on the server.
			Assert.All(newer, mail => Assert.False(_player.FindMail(mail.Id).Read));
			// Its Saved mail takes the new header too.
			Assert.Same(((MailPlayerData)details.Model.SelectedMail).ShortData, ((MailPlayerData)Assert.Single(Systems.Get<MailSystem>().GetMailsByType(Category.Saved))).ShortData);
		}

		[Fact]
		public void MailWaitingAtLoginAndNewMailShowInTheInbox_ThenOneIsReadAndOneDeleted()
		{
			// A mail written while the player was away (and saved); the next start loads the inbox.
			MailThread waiting = _server.World.SendMail(_friend, new List<PlayerState> { _player }, "Hello", "Meet at the gate", Category.Inbox);
			// The server copy is marked saved before the next login, so that login loads it on the
			// Saved tab as well.
			_player.FindMail(waiting.Id).Saved = true;
			// A second login on the same save folder begins a new session, which loads the waiting
			// mail with the inbox.
			GameStart.StartAndLogIn(_server, _save);
			var mails = Systems.Get<MailSystem>();
			GameStart.RunUntil(() => mails.GetMailsByType(Category.Inbox).Count == 1);
			Assert.Equal(waiting.Id, mails.GetMailsByType(Category.Inbox)[0].MailId);

			// A new mail while online comes as the server's notice.
			MailThread fresh = MailHandlers.Deliver(_server, _friend, new List<PlayerState> { _player }, "Later", "Bring wood", Category.Inbox);
			// The delivered mail is pushed to the running client, which raises the inbox to two
			// mails.
			GameStart.RunUntil(() => mails.GetMailsByType(Category.Inbox).Count == 2);
			// Neither mail has been opened yet, so both count as unread.
			Assert.Equal(2, mails.GetUnreadMailsCountByCategory(Category.Inbox));
			// The HUD footer's mail button shows the unread badge.
			RunUntil(() => Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>()?.GetComponentInChildren<BadgeSpawner>()?.GetComponentInChildren<BadgeWidget>() != null);

			// The read request is sent as a client event, without any screen, for the fresh mail
			// only.
			EventsManager.SendEvent(new ReadMailRequestEvent().Set(new List<string> { fresh.Id }, Category.Inbox));
			// Only the fresh mail becomes read. The waiting mail stays unread on both client and
			// server.
			GameStart.RunUntil(() => mails.GetUnreadMailsCountByCategory(Category.Inbox) == 1);
			Assert.True(_player.FindMail(fresh.Id).Read);
			Assert.False(_player.FindMail(waiting.Id).Read);

			// Deleting the waiting mail from the Inbox takes it off the client's inbox list.
			EventsManager.SendEvent(new DeleteMailRequestEvent().Set(new List<string> { waiting.Id }, Category.Inbox));
			GameStart.RunUntil(() => mails.GetMailsByType(Category.Inbox).Count == 1);
			// The sender keeps its own copy: the delete only touches the player's copy.
			Assert.NotNull(_friend.FindMail(waiting.Id));
			// Saved, it stays on the Saved tab (at the next login too), opens there and its unsave deletes it.
			GameStart.StartAndLogIn(_server, _save);
			// The deleted mail was saved, so after the new login the Saved tab still lists it as
			// its single entry.
			Press(Assert.Single(OpenTheInbox(Category.Saved).GetComponentsInChildren<MailEntry>()).GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<MailDetailsScreen>()?.GetComponentInChildren<MailMessageEntry>() != null);
			Assert.Contains(Shown<MailDetailsScreen>().GetComponentInChildren<MailMessageEntry>().GetComponentsInChildren<TMPro.TMP_Text>(), t => t.text == "Meet at the gate");
			Press(Shown<MailDetailsScreen>().GetComponentInChildren<MailSubjectWidget>().GetComponentInChildren<ExpandingButton>());   // the star
			// Once the mail is gone from the Inbox, unsaving it removes the player's copy on the
			// server entirely, and the Saved list becomes empty.
			GameStart.RunUntil(() => _player.FindMail(waiting.Id) == null && Systems.Get<MailSystem>().GetMailsByType(Category.Saved).Count == 0);
			// The fresh mail is not affected and stays as the only inbox mail.
			Assert.Single(Systems.Get<MailSystem>().GetMailsByType(Category.Inbox));
		}

		[Fact]
		public void PlayerRepliesToAnAllianceMail_TheAnswerJoinsTheThreadTheScreenShows()
		{
			// The player founds the alliance through the client, and a new member joins it on the
			// server.
			PlayerState member = InAnAllianceWithAMember();
			// Delivered as alliance mail, so it is listed on the mails screen's Alliance tab.
			MailThread thread = MailHandlers.Deliver(_server, member, new List<PlayerState> { _player }, "Muster", "At dawn", Category.Alliance);
			var screens = Object.FindObjectOfType<ScreenManager>();
			// The category argument makes the helper switch to tab 2, the Alliance tab.
			Press(Assert.Single(OpenTheInbox(Category.Alliance).GetComponentsInChildren<MailEntry>()).GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => screens.IsScreenActive("MailDetailsScreen") && Object.FindObjectOfType<MailDetailsScreen>().GetComponentInChildren<MailMessageEntry>() != null);
			var details = Object.FindObjectOfType<MailDetailsScreen>();
			Press(details.transform.Find("Reply").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => screens.IsScreenActive("MailComposeScreen") && Object.FindObjectOfType<MailComposeScreen>().IsInitialized);
			var screen = Object.FindObjectOfType<MailComposeScreen>();
			// Only the text field, index 2, is filled. The receiver comes from the reply.
			screen.GetComponentsInChildren<InputFieldWidget>()[2].InputText = "Coming";
			screen.GetComponentInChildren<MailScreenTitleBar>().GetButton().GetComponent<Button>().onClick.Invoke();
			// The server thread gains the reply as its second message, and the compose screen
			// closes.
			GameStart.RunUntil(() => thread.Messages.Count == 2 && !screens.IsScreenActive("MailComposeScreen"));
			// The reply is pushed to each participant (new alliance mail): the open thread shows it.
			GameStart.RunUntil(() => details.GetComponentsInChildren<MailMessageEntry>().Length == 2);
		}

		[Fact]
		public void PlayerOpensTheInboxOnTheMailsScreen_SelectsAMailAndDeletesIt()
		{
			// A single inbox mail, so the list below holds exactly one entry.
			MailThread thread = MailHandlers.Deliver(_server, _friend, new List<PlayerState> { _player }, "Supplies", "Need wood", Category.Inbox);
			var mails = Systems.Get<MailSystem>();
			MailsScreen screen = OpenTheInbox();
			MailEntry entry = Assert.Single(screen.GetComponentsInChildren<MailEntry>());
			// Pressing the entry's checkbox marks it as checked, so the screen's Delete button
			// acts on it.
			Press(entry.GetComponentInChildren<SimpleCheckBoxWidget>().GetComponentInChildren<ExpandingButton>());
			Press(screen.transform.Find("Delete").GetComponentInChildren<DefaultButtonWidget>());
			// The test waits for both sides: the server's copy is gone, and the list has no
			// entries left.
			GameStart.RunUntil(() => _player.FindMail(thread.Id) == null && screen.GetComponentsInChildren<MailEntry>().Length == 0);
			// The client's MailSystem has dropped the mail as well.
			Assert.Empty(mails.GetMailsByType(Category.Inbox));
		}

		[Fact]
		public void PlayerOpensAMailFromTheInbox_ReadsTheMessageOnItsDetailsScreen_AndDeletesIt()
		{
			MailThread thread = MailHandlers.Deliver(_server, _friend, new List<PlayerState> { _player }, "Supplies", "Need wood", Category.Inbox);
			var mails = Systems.Get<MailSystem>();
			var screens = Object.FindObjectOfType<ScreenManager>();
			MailsScreen inbox = OpenTheInbox();
			// The entry's button is labelled "Open" for an inbox mail.
			Assert.Equal("Open", Assert.Single(inbox.GetComponentsInChildren<MailEntry>()).GetComponentInChildren<DefaultButtonWidget>().GetComponentInChildren<TMPro.TMP_Text>().text);
			// The mail is checked on the list before it is opened.
			Press(Assert.Single(inbox.GetComponentsInChildren<MailEntry>()).GetComponentInChildren<SimpleCheckBoxWidget>().GetComponentInChildren<ExpandingButton>());
			DefaultButtonWidget deleteChecked = inbox.transform.Find("Delete").GetComponentInChildren<DefaultButtonWidget>();
			// Delete is enabled because one entry is checked.
			Assert.True(deleteChecked.Interactable);
			// The same entry is now opened while it is still checked.
			Press(Assert.Single(inbox.GetComponentsInChildren<MailEntry>()).GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => screens.IsScreenActive("MailDetailsScreen") && Object.FindObjectOfType<MailDetailsScreen>().GetComponentInChildren<MailMessageEntry>() != null);
			var details = Object.FindObjectOfType<MailDetailsScreen>();
			// The message body appears in one of the entry's LabelWidgets as "Need wood".
			Assert.Contains(details.GetComponentInChildren<MailMessageEntry>().GetComponentsInChildren<LabelWidget>(), l => l.GetComponent<TMPro.TextMeshProUGUI>().text == "Need wood");
			// Opening the mail marks it read on the server and brings the client's unread inbox
			// count to zero.
			GameStart.RunUntil(() => _player.FindMail(thread.Id).Read && mails.GetUnreadMailsCountByCategory(Category.Inbox) == 0);

			// Delete is pressed on the details screen this time, not on the list.
			Press(details.transform.Find("Delete").GetComponentInChildren<DefaultButtonWidget>());
			// The server copy is removed and the details screen closes.
			GameStart.RunUntil(() => _player.FindMail(thread.Id) == null && !screens.IsScreenActive("MailDetailsScreen"));
			// Back on the list the deleted mail is checked no more: nothing is left to delete.
			GameStart.RunUntil(() => inbox.GetComponentsInChildren<MailEntry>().Length == 0);
			// The deleted mail is no longer counted as checked, so the list's Delete button is
			// disabled again.
			Assert.False(deleteChecked.Interactable);
		}

		[Fact]
		public void PlayerUnsavesTheLastSavedMailOnItsDetailsScreen_TheMailsScreenStaysOnItsEmptySavedTab()
		{
			// Stored on the server before the new login, with the Saved flag set on the player's
			// copy.
			MailThread thread = _server.World.SendMail(_friend, new List<PlayerState> { _player }, "Supplies", "Need wood", Category.Inbox);
			_player.FindMail(thread.Id).Saved = true;
			// The new login loads the mail into both the Inbox and the Saved lists.
			GameStart.StartAndLogIn(_server, _save);
			var screens = Object.FindObjectOfType<ScreenManager>();
			// Tab 4 is the Saved tab.
			MailsScreen saved = OpenTheInbox(Category.Saved);
			Press(Assert.Single(saved.GetComponentsInChildren<MailEntry>()).GetComponentInChildren<DefaultButtonWidget>());
			// The null-conditional operators allow for the screen or widget not being shown yet.
			// The comparison with true turns the resulting bool? into a plain bool.
			GameStart.RunUntil(() => Shown<MailDetailsScreen>()?.GetComponentInChildren<MailSubjectWidget>()?.IsInitialized == true);
			Press(Shown<MailDetailsScreen>().GetComponentInChildren<MailSubjectWidget>().GetComponentInChildren<ExpandingButton>());   // the star
			// Unsaving clears the server's Saved flag and closes the details screen.
			GameStart.RunUntil(() => !_player.FindMail(thread.Id).Saved && !screens.IsScreenActive("MailDetailsScreen"));
			// After closing, the mails screen stays active on its now empty Saved tab.
			Assert.True(screens.IsScreenActive("MailsScreen"));
			Assert.Empty(saved.GetComponentsInChildren<MailEntry>());
			// The Inbox's copy, over the same header as the login's Saved mail, is unsaved and read with it.
			Assert.False(Assert.Single(Systems.Get<MailSystem>().GetMailsByType(Category.Inbox)).IsSaved);
			// Opening the mail on the Saved tab also counted as reading the Inbox copy, so no
			// inbox mail is left unread.
			Assert.Equal(0, Systems.Get<MailSystem>().GetUnreadMailsCountByCategory(Category.Inbox));

			// Saved again in this session by the Inbox list's star, beside the other: the Saved tab's mail is a Saved mail.
			MailThread scouts = MailHandlers.Deliver(_server, _friend, new List<PlayerState> { _player }, "Scouts", "At the ford", Category.Inbox);
			// Tab 1 is the Inbox tab. It lists the earlier mail and the newly delivered Scouts
			// mail.
			Press(saved.transform.Find("Tabs").GetComponentsInChildren<TabBarButton>()[1].GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => saved.GetComponentsInChildren<MailEntry>().Length == 2);
			// The Scouts entry is picked by its subject text, and the star on its subject widget
			// saves it straight from the list.
			Press(saved.GetComponentsInChildren<MailEntry>().Single(e => e.GetComponentsInChildren<TMPro.TMP_Text>().Any(t => t.text == "Scouts")).GetComponentInChildren<MailSubjectWidget>().GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => _player.FindMail(scouts.Id).Saved);
			// Back on the Saved tab, only the newly saved Scouts mail is listed.
			Press(saved.transform.Find("Tabs").GetComponentsInChildren<TabBarButton>()[4].GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => saved.GetComponentsInChildren<MailEntry>().Length == 1);
			// With the Inbox mail's time, not the time it was saved.
			Assert.Equal(Systems.Get<MailSystem>().GetMailsByType(Category.Inbox).Single(m => m.MailId == scouts.Id).Timestamp, Systems.Get<MailSystem>().GetMailsByType(Category.Saved).Single().Timestamp);
			// Opens the Saved tab's only entry.
			Press(saved.GetComponentInChildren<MailEntry>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<MailDetailsScreen>()?.GetComponentInChildren<MailSubjectWidget>()?.IsInitialized == true);
			// The title shows the position within the Saved list: here 1 of 1.
			Assert.Contains(Shown<MailDetailsScreen>().GetComponentInChildren<MailDetailsScreenTitleBar>().GetComponentsInChildren<TMPro.TMP_Text>(), t => t.text == "Mail 1/1");
			Press(Shown<MailDetailsScreen>().GetComponentInChildren<MailSubjectWidget>().GetComponentInChildren<ExpandingButton>());
			// The second unsave closes the details screen as well.
			GameStart.RunUntil(() => !_player.FindMail(scouts.Id).Saved && !screens.IsScreenActive("MailDetailsScreen"));
			Assert.Empty(saved.GetComponentsInChildren<MailEntry>());
			// Unsaving does not delete anything: both mails are still in the Inbox.
			Assert.Equal(2, Systems.Get<MailSystem>().GetMailsByType(Category.Inbox).Count);
		}

		[Fact]
		public void AllianceMailGoesToTheWholeAllianceAndIsRefusedOutsideIt()
		{
			// The alliance is made directly on the World, with the player as its founder.
			AllianceState alliance = _server.World.CreateAlliance(_player, "Guard", "GRD", "", 1, 1);
			// The friend joins at World.LowestRank, so the alliance has two members.
			_server.World.AddMember(alliance, _friend, World.LowestRank);
			// The outsider belongs to no alliance.
			PlayerState outsider = _server.World.Register("device-outsider", null, "pw", "en", "US");

			Send(new SendAlliancePlayerMailCommand(new SendMailRequestEvent().Set("Gate", "Hold it").SetAllianceReceiver(-1)));   // the whole alliance, as the compose widget names it
			// The friend receives exactly one mail, in the Alliance category.
			Assert.Equal(Category.Alliance, Assert.Single(_friend.Mails).Category);

			// The listener records the ServerSentMailEvent that comes with the refusal, which
			// carries the server's error code.
			ServerSentMailEvent sent = null;
			Action<ServerSentMailEvent> onSent = e => sent = e;
			EventsManager.AddListener(onSent);
			// The finally block removes the listener even if Refused's assertion throws, so the
			// listener does not outlive this step.
			try
			{
				Refused(new SendAlliancePlayerMailCommand(new SendMailRequestEvent().Set("Hi", "There").SetAllianceReceiver(outsider.Id)));
			}
			finally
			{
				EventsManager.RemoveListener(onSent);
			}
			Assert.Equal(884, (int)sent.Error.Code);   // the compose screen's "not in that alliance"
			// The refused mail never reached the outsider.
			Assert.Empty(outsider.Mails);

			// Out of the alliance, the player's reply to its mail is refused so too.
			MailThread thread = _server.World.SendMail(_friend, new List<PlayerState> { _player }, "Muster", "At dawn", Category.Alliance);
			// The player leaves after the mail was sent, so it still holds an alliance mail to
			// reply to but is no longer a member.
			_server.World.RemoveMember(alliance, _player);
			// The captured event is cleared, so the assertion below reads the second refusal's
			// event and not the first one.
			sent = null;
			EventsManager.AddListener(onSent);
			// The reply uses a header built by World.ToHeader from the player's own copy, with an
			// empty subject.
			Refused(new ReplyAlliancePlayerMailCommand(new SendMailRequestEvent().Set("", "Coming", new MailPlayerData(_server.World.ToHeader(_player.FindMail(thread.Id)), Category.Alliance))));
			EventsManager.RemoveListener(onSent);
			Assert.Equal(884, (int)sent.Error.Code);
		}

		[Fact]
		public void ImpossibleMailRequestsAreRefused()
		{
			// One real inbox mail, which the refused requests must leave unread.
			MailThread thread = _server.World.SendMail(_friend, new List<PlayerState> { _player }, "Hi", "Text", Category.Inbox);

			// An id the player does not hold.
			Refused(new ReadMailCommand(new List<string> { "mail-unknown" }, Category.Inbox));
			Refused(new DeleteMailCommand(new List<string> { thread.Id }, Category.Alliance));   // held in the inbox
			// A read request with no ids at all.
			Refused(new ReadMailCommand(new List<string>(), Category.Inbox));
			// None of the three refused requests changed the real mail's Read flag.
			Assert.False(_player.FindMail(thread.Id).Read);
		}

		[Fact]
		public void AnEnemyAttacksTheBase_BothSidesGetTheBattleReport_ThePlayerOpensItsDetailsFromTheMailsScreen()
		{
			// The enemy's 5 riflemen reach the player's base, held by the 3 its training made while it sent no request: the attack wins with 2 left.
			DateTime now = DateTime.UtcNow;
			// The server's clock becomes a closure over the local variable, so assigning a new
			// value to now later moves server time forward.
			_server.World.Clock = () => now;
			// EndsAt equals the current clock, so the training task is already due by the time the
			// attack arrives.
			_player.UnitTasks.Add(new PlayerState.CombatTask { WodId = 101, Amount = 3, EndsAt = now });
			// The player's base is kept both as the march target and for the position checked in
			// the report.
			var home = _server.World.BaseOf(_player);
			// The enemy sends the raid from its device; the server tells the player, who has not opened the map: the HUD's
			// incoming-attack button counts it, and its press goes to it.
			_friend.Units[101] = 5;
			// The friend gets its own connection. The using declaration closes it when the test
			// method ends.
			using var device = GameStart.LogInOnAnotherDevice(_server, _friend);
			// The march leaves from the friend's base and targets the player's base.
			var setUp = new MarchSetupModel { OwningBasePosition = new Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObjectPosition { ObjectId = _friend.BaseId, Position = _server.World.BaseOf(_friend).Position }, Target = home };
			setUp.Units[101] = 5;
			// The command is serialized by GetBinaryCommand and written straight to the friend's
			// socket, so no second client is needed.
			new SendMilitaryMarchToAttackBaseCommand(setUp).GetBinaryCommand().WriteTo(device.GetStream());
			ActOfWarButtonWidget attacks = null;
			// The assignment inside the lambda keeps the widget that was found, so the lines below
			// can use it.
			GameStart.RunUntil(() => Shown<HudFloatingAction>() != null && (attacks = Shown<HudFloatingAction>().transform.Find("ActOfWar").GetComponentInChildren<ActOfWarButtonWidget>()) != null && attacks.IsInitialized);
			// The friend owns exactly one march, which is the raid.
			World.ServerMarch raid = _server.World.Marches.Values.Single(m => m.Owner == _friend);
			// The button's text counts the incoming attacks: here 1.
			Assert.Equal("1", attacks.transform.Find("Text").GetComponent<Text>().text);
			// RunUntilEvent presses the button and returns the MarchClickedEvent that the press
			// raises. Its Id must be the raid's march id.
			Assert.Equal(raid.March.MarchData.Id, RunUntilEvent<MarchClickedEvent>(() => Press(attacks)).Id);
			// Moves the clock one second past the raid's travel time. With Seconds = 60, for
			// example, now moves 61 seconds ahead.
			now = now.AddSeconds(raid.Seconds + 1);
			lock (_server.WorldLock) _server.World.AdvanceMarches();   // not beside the server's own second
			// Landed, the attack is no longer coming: the button goes.
			GameStart.RunUntil(() => Shown<HudFloatingAction>().transform.Find("ActOfWar").GetComponentInChildren<ActOfWarButtonWidget>() == null);
			// Five attackers against three defenders leaves two attackers standing, which gives
			// the friend's report a complete victory.
			Assert.Equal(ReportStatus.COMPLETE_VICTORY, Assert.Single(_friend.Reports).Header.Status);
			var mails = Systems.Get<MailSystem>();
			// The player's report reaches the client as a Report-category mail of type
			// MailBattleReportData.
			GameStart.RunUntil(() => mails.GetMailsByType(Category.Report).Count == 1);
			Assert.IsType<MailBattleReportData>(mails.GetMailsByType(Category.Report)[0]);

			// The mails screen opens on its battles tab; the report's entry opens its details, whose battle results open the battle details.
			var screens = Object.FindObjectOfType<ScreenManager>();
			Press(Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>().transform.Find("HudMailButton").GetComponent<ExpandingButton>());   // the HUD's mail button
			// Shown<MailEntry> finding an entry means the screen opened on its battles tab, where
			// the one report is listed.
			GameStart.RunUntil(() => GameStart.Shown<MailsScreen>() != null && GameStart.Shown<MailEntry>() != null);
			// The report entry's label names the opponent as "Battle against " + name.
			Assert.Contains(GameStart.Shown<MailEntry>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), label => label.text == "Battle against " + _friend.Name);
			// Its battles tab's badge counts the unread report, and goes once it is read.
			var battlesTab = GameStart.Shown<MailsScreen>().transform.Find("Tabs").GetComponentsInChildren<TabBarButton>()[0];
			// Tab 0 is the battles tab. Its badge counts one unread report.
			GameStart.RunUntil(() => battlesTab.GetComponentInChildren<BadgeWidget>() != null);
			Assert.Equal("1", battlesTab.GetComponentInChildren<BadgeWidget>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			// Opens the report and shows both the battle-results widget and its units widget.
			Press(GameStart.Shown<MailEntry>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => GameStart.Shown<MailBattleResultsWidget>() != null && GameStart.Shown<MailBattleResultsUnitsWidget>() != null);
			// Finds the named child slot under a widget and returns the text of its first
			// TextMeshProUGUI.
			Func<Widget, string, string> text = (widget, slot) => widget.transform.Find(slot).GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
			// None of the player's three defenders survived.
			Assert.Equal("0", text(GameStart.Shown<MailBattleResultsUnitsWidget>(), "Survived"));
			// Opening the report marks it read on the server, and the battles tab's badge goes
			// away.
			GameStart.RunUntil(() => _player.Reports[0].Header.Read && battlesTab.GetComponentInChildren<BadgeWidget>() == null);
			Press(Shown<MailDetailsScreen>().GetComponentInChildren<MailSubjectWidget>().GetComponentInChildren<ExpandingButton>());   // the star
			// The star saves the report on the server.
			GameStart.RunUntil(() => _player.Reports[0].Header.Saved);
			Assert.Equal("Battle details", text(GameStart.Shown<MailBattleResultsWidget>(), "Details"));
			// The base's coordinates are matched between ">" and "<", meaning they sit inside
			// rich-text markup in the label.
			Assert.Contains(GameStart.Shown<MailBattleResultsWidget>().GetComponentsInChildren<TMPro.TMP_Text>(), label => label.text.Contains($">K:{home.Position.RegionId} X:{home.Position.TilePosition.X} Y:{home.Position.TilePosition.Y}<"));
			Press(GameStart.Shown<MailBattleResultsWidget>().transform.Find("Details").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => screens.IsScreenActive("MailBattleDetailsScreen") && GameStart.Shown<MailBattleDetailsScreen>() != null
				&& GameStart.Shown<MailBattleDetailsScreen>().GetComponentsInChildren<MailBattleDetailsUnitListEntry>().Length == 2);
			MailBattleDetailsListEntry[] sides = GameStart.Shown<MailBattleDetailsScreen>().GetComponentsInChildren<MailBattleDetailsListEntry>();
			// The sides are listed in order: the player first, then the friend.
			Assert.Equal(new[] { _player.Name, _friend.Name }, Array.ConvertAll(sides, side => text(side, "Name")));
			// Each side is credited with three kills: the attackers killed all three defenders,
			// and the defenders killed three of the five attackers.
			Assert.Equal(new[] { "3", "3" }, Array.ConvertAll(sides, side => text(side, "Kills")));
			// Each side's profile counts the kills credited to it.
			Assert.Equal(new[] { 3.0, 3.0 }, new[] { _player, _friend }.Select(p => RunUntilEvent<ElroRia.Millenium.PlayerProfile.PlayerProfileQueryReceivedEvent>(
				() => EventsManager.SendEvent(new ElroRia.Millenium.PlayerProfile.PlayerProfileQueryRequestEvent(p.Id))).Data.Kills));
			// Survivors per side: 0 for the player, and 5 - 3 = 2 for the friend.
			Assert.Equal(new[] { "0", "2" }, Array.ConvertAll(sides, side => text(side.GetComponentInChildren<MailBattleDetailsUnitListEntry>(), "Survived")));

			// A report the player does not hold has no details.
			Refused(new GetBattleReportDetailsCommand(new MailBattleReportData(new ReportMail { Id = "report-none", Type = ReportType.PVP }, Category.Report)));

			// Saved, it is deleted from its Battles tab: it stays on the Saved tab after a new login (unread, as saved unopened by the list's star),
			// opens there with its details, and its star there unsaves it, which removes it.
			EventsManager.SendEvent(new DeleteMailRequestEvent().Set(new List<string> { _player.Reports[0].Header.Id }, Category.Report));
			// Deleting the saved report removes it from the Report list only.
			GameStart.RunUntil(() => mails.GetMailsByType(Category.Report).Count == 0);
			// Read is reset directly on the server, so the reopened report has to be marked read
			// again further down.
			Assert.Single(_player.Reports).Header.Read = false;
			// A new login, after which the report is only held on the Saved tab.
			GameStart.StartAndLogIn(_server, _save);
			Press(Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>().transform.Find("HudMailButton").GetComponent<ExpandingButton>());
			GameStart.RunUntil(() => Shown<MailsScreen>() != null);
			// Tab 4 is the Saved tab.
			Press(Shown<MailsScreen>().transform.Find("Tabs").GetComponentsInChildren<TabBarButton>()[4].GetComponentInChildren<ExpandingButton>());
			// The test waits until the shown entry is the Saved mail.
			GameStart.RunUntil(() => Shown<MailEntry>()?.Model.MailData.MailCategory == Category.Saved);
			Assert.Empty(Systems.Get<MailSystem>().GetMailsByType(Category.Report));
			Press(Shown<MailEntry>().GetComponentInChildren<DefaultButtonWidget>());
			// The report opens from the Saved tab with its results, and opening it marks it read
			// again.
			GameStart.RunUntil(() => Shown<MailBattleResultsUnitsWidget>() != null && _player.Reports[0].Header.Read);
			Assert.Equal("0", text(Shown<MailBattleResultsUnitsWidget>(), "Survived"));
			Press(Shown<MailDetailsScreen>().GetComponentInChildren<MailSubjectWidget>().GetComponentInChildren<ExpandingButton>());
			// Unsaving a report that was deleted from Report removes it from the server, and the
			// details screen closes.
			GameStart.RunUntil(() => _player.Reports.Count == 0 && Shown<MailDetailsScreen>() == null);
			// No entry is left on the Saved tab.
			Assert.Null(Shown<MailEntry>());

			// A rally the enemy's alliance begins against the base (602) is told to the player as the attack was: the button counts it
			// from its set-up, while it sets out, until it lands.
			_server.World.CreateAlliance(_friend, "Raiders", "RDR", "", 7001, 1);
			// The rally uses the raid's origin and target, with a set-up time added.
			var rallySetUp = new MarchSetupModel { OwningBasePosition = setUp.OwningBasePosition, Target = home, SetUpTimeId = 9201 };
			// The chained assignment puts five units into both the set-up and the friend's server
			// stock.
			rallySetUp.Units[101] = _friend.Units[101] = 5;
			new BeginRallyAttackBaseCommand(rallySetUp).GetBinaryCommand().WriteTo(device.GetStream());
			// The button appears again for the rally while it is still being set up.
			GameStart.RunUntil(() => (attacks = Shown<HudFloatingAction>().transform.Find("ActOfWar").GetComponentInChildren<ActOfWarButtonWidget>()) != null && attacks.IsInitialized);
			// The rally is found by its march type, not by its owner.
			World.ServerMarch rally = _server.World.Marches.Values.Single(m => m.March.MarchData.Type == Com.Elroria.Millennium.Protobuf.Marches.MarchType.Rally);
			Assert.Equal(Com.Elroria.Millennium.Protobuf.Marches.MarchStatus.SettingUp, rally.March.Status);
			// The rally counts as one incoming attack while it is still being set up.
			Assert.Equal("1", attacks.transform.Find("Text").GetComponent<Text>().text);
			// After a new login too: the player's marches (610) list it.
			GameStart.StartAndLogIn(_server, _save);
			// Right after the new login the HUD may not be shown yet, hence the null-conditional
			// operator.
			GameStart.RunUntil(() => (attacks = Shown<HudFloatingAction>()?.transform.Find("ActOfWar").GetComponentInChildren<ActOfWarButtonWidget>()) != null && attacks.IsInitialized);
			Assert.Equal("1", attacks.transform.Find("Text").GetComponent<Text>().text);
			// Advancing by the march's Seconds ends the set-up. The client then sees the rally as
			// Outbound.
			now = now.AddSeconds(rally.Seconds);
			lock (_server.WorldLock) _server.World.AdvanceMarches();
			GameStart.RunUntil(() => Systems.Get<MarchSystem>().GetMarch(rally.March.MarchData.Id)?.Status == Com.Elroria.Millennium.Protobuf.Marches.MarchStatus.Outbound);
			// The rally is still counted as incoming while it is on its way.
			Assert.Equal("1", attacks.transform.Find("Text").GetComponent<Text>().text);
			// Seconds is read again after the status change, and one more second lands the rally.
			now = now.AddSeconds(rally.Seconds + 1);
			lock (_server.WorldLock) _server.World.AdvanceMarches();
			// Once the rally has landed, the button is removed.
			GameStart.RunUntil(() => Shown<HudFloatingAction>().transform.Find("ActOfWar").GetComponentInChildren<ActOfWarButtonWidget>() == null);
		}

		[Fact]
		public void PlayerOpensABattleReport_LeavesItAtOnceAndOpensAnother_TheOtherShowsItsResultsWhenItsDetailsComeSecond()
		{
			// Two raids of the enemy's 5 riflemen on the undefended base: two reports.
			for (int i = 0; i < 2; i++)
				lock (_server.WorldLock)
					MailHandlers.PushReport(_server, _player, _server.World.ReportBattle(_friend, new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> { new Com.Elroria.Millennium.Protobuf.Commons.Quantity { WodId = 101, Amount = 5 } },
						_player, new Dictionary<int, long>(), true, 100, 0, _server.World.BaseOf(_player).Position, 0).Single(side => side.Key == _player).Value);
			// Both reports reach the client's Report list before the mails screen is opened.
			GameStart.RunUntil(() => Systems.Get<MailSystem>().GetMailsByType(Category.Report).Count == 2);
			Press(Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>().transform.Find("HudMailButton").GetComponent<ExpandingButton>());
			// The screen opens on the battles tab, which lists both reports.
			GameStart.RunUntil(() => Shown<MailsScreen>() != null && Shown<MailsScreen>().GetComponentsInChildren<MailEntry>().Length == 2);
			// The first report's details are answered before the second's, yet the screen must end
			// up on the second report.
			OpenTheFirstMailLeaveItAndOpenTheSecond<MailDetailsReportWidget>();
			// The second report shows its battle results.
			GameStart.RunUntil(() => Shown<MailBattleResultsWidget>() != null);
		}

		[Fact]
		public void PlayerOpensAMail_LeavesItAtOnceAndOpensAnother_TheOtherShowsItsMessageWhenItsDetailsComeSecond()
		{
			MailHandlers.Deliver(_server, _friend, new List<PlayerState> { _player }, "Supplies", "Need wood", Category.Inbox);
			MailHandlers.Deliver(_server, _friend, new List<PlayerState> { _player }, "Orders", "Hold the ford", Category.Inbox);
			// Both mails are in the client's inbox before the screen opens.
			GameStart.RunUntil(() => Systems.Get<MailSystem>().GetMailsByType(Category.Inbox).Count == 2);
			Press(Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>().transform.Find("HudMailButton").GetComponent<ExpandingButton>());
			GameStart.RunUntil(() => Shown<MailsScreen>() != null);
			// Tab 1 switches the list to the inbox.
			Press(Shown<MailsScreen>().transform.Find("Tabs").GetComponentsInChildren<TabBarButton>()[1].GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<MailsScreen>().GetComponentsInChildren<MailEntry>().Length == 2);
			// The player-to-player details widget is the one the race is run against.
			OpenTheFirstMailLeaveItAndOpenTheSecond<MailDetailsPlayerToPlayerWidget>();
			// The second mail shows its message once its details have arrived.
			GameStart.RunUntil(() => Shown<MailDetailsPlayerToPlayerWidget>().GetComponentInChildren<MailMessageEntry>() != null);
		}

		[Fact]
		public void PlayerPicksAnAllianceMemberOnTheMembersScreen_TheMailGoesToHim()
		{
			PlayerState member = InAnAllianceWithAMember();
			// An empty receiver, to be filled from the members screen.
			MailComposeScreen screen = OpenCompose("");
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Alliance.AllianceSystem>().AllianceMemberHandler.GetAllianceMembers().Count == 2);   // the compose screen asks them
			// The compose widget's buttons, in order, as pairs of parent name and label.
			Assert.Equal(new[] { "AddSender Members", "AddCoordinates Add a position", "AddBookmark Attach a bookmark", "Paste Paste" },
				screen.GetComponentInChildren<MailComposeWidget>().GetComponentsInChildren<DefaultButtonWidget>().Select(b => b.transform.parent.name + " " + b.GetComponentInChildren<TMPro.TMP_Text>().text));
			// The AddSender button opens the alliance members screen.
			Press(screen.GetComponentsInChildren<DefaultButtonWidget>().Single(b => b.transform.parent.name == "AddSender"));
			MailAllianceMembersEntry friend = null;
			// The member's entry is found by the name shown in its PlayerName slot.
			GameStart.RunUntil(() => (friend = Shown<MailAllianceMembersScreen>()?.GetComponentsInChildren<MailAllianceMembersEntry>().FirstOrDefault(e => e.transform.Find("PlayerName").GetComponentInChildren<TMPro.TextMeshProUGUI>().text == member.Name)) != null);
			// Picking the member closes the members screen.
			Press(friend.transform.Find("AffirmativeButton").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => !Object.FindObjectOfType<ScreenManager>().IsScreenActive("MailAllianceMembersScreen"));
			InputFieldWidget[] fields = screen.GetComponentsInChildren<InputFieldWidget>();
			// The picked member's name fills the receiver field.
			Assert.Equal(member.Name, fields[0].InputText);
			fields[1].InputText = "Orders";
			fields[2].InputText = "Hold the ford";
			screen.GetComponentInChildren<MailScreenTitleBar>().GetButton().GetComponent<Button>().onClick.Invoke();
			GameStart.RunUntil(() => member.Mails.Count == 1 && !Object.FindObjectOfType<ScreenManager>().IsScreenActive("MailComposeScreen"));
			// Sent to a member of the player's own alliance, the mail arrives in the Alliance
			// category.
			Assert.Equal(Category.Alliance, member.Mails[0].Category);
		}

		[Fact]
		public void ARecruitPicksTheAlliancesLeaderOnTheMembersScreen_TheMailGoesToHim()
		{
			// The friend, the world's first player, leads the alliance the player joins as a recruit.
			var alliances = Systems.Get<ElroRia.Millenium.Alliance.AllianceSystem>();
			// The friend founds the alliance on the server.
			AllianceState guard = _server.World.CreateAlliance(_friend, "Guard", "GRD", "", 7001, 1);
			// The player joins through a client event, and the test waits until the client reports
			// the alliance id.
			EventsManager.SendEvent(new JoinAllianceEvent().Set(guard.Id));
			GameStart.RunUntil(() => alliances.AllianceId == guard.Id);
			MailComposeScreen screen = OpenCompose("");
			// The member list has to reach the client, with both members, before the members
			// screen is opened.
			GameStart.RunUntil(() => alliances.AllianceMemberHandler.GetAllianceMembers().Count == 2);
			Press(screen.GetComponentsInChildren<DefaultButtonWidget>().Single(b => b.transform.parent.name == "AddSender"));
			MailAllianceMembersEntry leader = null;
			GameStart.RunUntil(() => (leader = Shown<MailAllianceMembersScreen>()?.GetComponentsInChildren<MailAllianceMembersEntry>().FirstOrDefault(e => e.transform.Find("PlayerName").GetComponentInChildren<TMPro.TextMeshProUGUI>().text == _friend.Name)) != null);
			// The members screen's title bar shows "Members".
			Assert.Contains("Members", Shown<MailAllianceMembersScreen>().GetComponentInChildren<ScreenTitleBarBase>().GetComponentsInChildren<TMPro.TMP_Text>().Select(t => t.text));
			// Picking the leader puts the friend's name into the receiver field.
			Press(leader.transform.Find("AffirmativeButton").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => !Object.FindObjectOfType<ScreenManager>().IsScreenActive("MailAllianceMembersScreen"));
			InputFieldWidget[] fields = screen.GetComponentsInChildren<InputFieldWidget>();
			Assert.Equal(_friend.Name, fields[0].InputText);
			fields[1].InputText = "Report";
			fields[2].InputText = "The ford is held";
			screen.GetComponentInChildren<MailScreenTitleBar>().GetButton().GetComponent<Button>().onClick.Invoke();
			// The friend receives one mail, and the compose screen closes.
			GameStart.RunUntil(() => _friend.Mails.Count == 1 && !Object.FindObjectOfType<ScreenManager>().IsScreenActive("MailComposeScreen"));
		}

		[Fact]
		public void PlayerAttachesABookmarkFromTheBookmarksScreen_TheMailCarriesItsPosition()
		{
			// The bookmark is added on the server, with the pre-increment giving it the next id
			// (for example 0 becomes 1). It lies in the player's own region at (10, 20).
			_player.Bookmarks.Add(new Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmark { Id = ++_player.LastBookmarkId, Name = "Ford", Type = Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapBookmarkType.Friend,
				WorldMapPosition = new Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapPosition { RegionId = _player.RegionId, TilePosition = new Com.Elroria.Millennium.Protobuf.Worldmap.TilePosition { X = 10, Y = 20 } } });
			// This event makes the client ask for its bookmarks, so the new one reaches the list.
			EventsManager.SendEvent(new ElroRia.Millenium.Scripts.WorldMap.Events.GetWorldMapBookmarksEvent());
			MailComposeScreen screen = OpenCompose(_friend.Name);
			// The bookmark list must have loaded before the bookmarks screen is opened.
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.WorldMap.WorldMapSystem>().BookmarksController.GetWorldMapBookmarksList().Count == 1);
			Press(screen.GetComponentsInChildren<DefaultButtonWidget>().Single(b => b.transform.parent.name == "AddBookmark"));
			MailBookmarkEntry entry = null;
			// The test waits until the entry is initialized before selecting it.
			GameStart.RunUntil(() => (entry = Shown<MailBookmarkScreen>()?.GetComponentInChildren<MailBookmarkEntry>()) != null && entry.IsInitialized);
			// Selecting is done through the entry's Button, and the screen's Attach button then
			// adds the bookmark to the mail.
			entry.transform.Find("Select").GetComponentInChildren<Button>().onClick.Invoke();
			Press(Shown<MailBookmarkScreen>().transform.Find("Attach").GetComponentInChildren<DefaultButtonWidget>());
			// The attachment shows up on the compose screen.
			GameStart.RunUntil(() => screen.GetComponentInChildren<MailAttachmentEntry>() != null);
			InputFieldWidget[] fields = screen.GetComponentsInChildren<InputFieldWidget>();
			fields[1].InputText = "Meet";
			fields[2].InputText = "At the ford";
			screen.GetComponentInChildren<MailScreenTitleBar>().GetButton().GetComponent<Button>().onClick.Invoke();
			GameStart.RunUntil(() => _friend.Mails.Count == 1 && !Object.FindObjectOfType<ScreenManager>().IsScreenActive("MailComposeScreen"));
			// The sent message carries the bookmark under its own name.
			Assert.Equal("Ford", Assert.Single(_friend.Mails[0].Thread.Messages[0].WorldMapBookmarks).Name);
		}

		[Fact]
		public void TheBookmarksScreenShowsItsTitle_WhoseBackLeadsBackToTheMail()
		{
			MailComposeScreen screen = OpenCompose(_friend.Name);
			Press(screen.GetComponentsInChildren<DefaultButtonWidget>().Single(b => b.transform.parent.name == "AddBookmark"));
			GameStart.RunUntil(() => Shown<MailBookmarkScreen>() != null);
			// The title bar shows the screen's title, "Attach a bookmark".
			ScreenTitleBarBase titleBar = Shown<MailBookmarkScreen>().GetComponentInChildren<ScreenTitleBarBase>();
			Assert.Contains("Attach a bookmark", titleBar.GetComponentsInChildren<TMPro.TMP_Text>().Select(t => t.text));
			// The title bar's button leads back.
			Press(titleBar.GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<MailBookmarkScreen>() == null);
			// The compose screen is active again after the bookmarks screen closes.
			Assert.True(Object.FindObjectOfType<ScreenManager>().IsScreenActive("MailComposeScreen"));
		}

		[Fact]
		public void AMessagesMoreButtonOpensItInItsDetailsDialog()
		{
			// One delivered mail, whose details are opened below.
			MailHandlers.Deliver(_server, _friend, new List<PlayerState> { _player }, "Supplies", "Need wood", Category.Inbox);
			Press(Assert.Single(OpenTheInbox().GetComponentsInChildren<MailEntry>()).GetComponentInChildren<DefaultButtonWidget>());
			MailMessageEntry message = null;
			// The message entry must be initialized before its buttons are read.
			GameStart.RunUntil(() => (message = Shown<MailDetailsScreen>()?.GetComponentInChildren<MailMessageEntry>()) != null && message.IsInitialized);
			// The message entry's buttons, in order: More, then Copy.
			Assert.Equal(new[] { "More", "Copy" }, message.GetComponentsInChildren<DefaultButtonWidget>().Select(b => b.GetComponentInChildren<TMPro.TMP_Text>().text));
			Press(message.GetComponentsInChildren<DefaultButtonWidget>()[0]);   // More, its first button (the entry has no slots)
			// The details dialog shows the message in its own initialized entry.
			GameStart.RunUntil(() => Shown<MailMessageDetailsDialog>()?.GetComponentInChildren<MailMessageEntry>()?.IsInitialized == true);
			// The dialog shows the message's text.
			Assert.Contains(Shown<MailMessageDetailsDialog>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), label => label.text == "Need wood");
		}

		[Fact]
		public void BackOnTheComposeScreenAsksBeforeLeaving_ThenTheScreenCloses()
		{
			MailComposeScreen screen = OpenCompose(_friend.Name);
			// Back is pressed on the compose screen's title bar.
			Press(screen.GetComponentInChildren<MailScreenTitleBar>().transform.Find("Back").GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<DialogWithLabel>() != null);
			// Leaving asks for confirmation first.
			Assert.Contains(Shown<DialogWithLabel>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), label => label.text == "Leave without sending?");
			// Confirming closes the compose screen.
			Press(Shown<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => !Object.FindObjectOfType<ScreenManager>().IsScreenActive("MailComposeScreen"));
		}

		[Fact]
		public void AllianceMailShowsOnTheHudsMailBadge()
		{
			// The alliance is set up first, so alliance mail can be delivered to the player.
			PlayerState member = InAnAllianceWithAMember();
			MailHandlers.Deliver(_server, member, new List<PlayerState> { _player }, "Muster", "At dawn", Category.Alliance);
			// The alliance mail counts as unread in the Alliance category.
			GameStart.RunUntil(() => Systems.Get<MailSystem>().GetUnreadMailsCountByCategory(Category.Alliance) == 1);
			// The HUD's mail button shows a badge for it.
			RunUntil(() => Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>()?.transform.Find("HudMailButton").GetComponentInChildren<BadgeWidget>() != null);
		}

		/// <summary>The player founds an alliance, which a new player joins (the member).</summary>
		private PlayerState InAnAllianceWithAMember()
		{
			// The alliance is created through the client, and its id is read back from
			// AllianceSystem.
			var alliances = Systems.Get<ElroRia.Millenium.Alliance.AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 8301, 7001, "GRD"));   // the first symbol, as the form offers it
			// The client has an alliance once the id is above zero.
			GameStart.RunUntil(() => alliances.AllianceId > 0);
			// A third player, registered on the server only.
			PlayerState member = _server.World.Register("device-member", null, "pw", "en", "US");
			// Joins on the server side, through AllianceHandlers.
			AllianceHandlers.Join(_server, _server.World.FindAlliance(alliances.AllianceId), member);
			// The test waits until the client counts two members before handing the member back.
			GameStart.RunUntil(() => alliances.PlayerAlliance.AllianceSize.CurrentAllianceSize == 2);
			return member;
		}

		/// <summary>
		/// Opens the compose screen through an OpenScreen event, passing the receiver as a screen
		/// parameter. Returns once the screen is initialized, so its fields can be used straight
		/// away.
		/// </summary>
		private static MailComposeScreen OpenCompose(string receiver)
		{
			var screens = Object.FindObjectOfType<ScreenManager>();
			// The receiver passed here pre-fills the screen's receiver field.
			EventsManager.SendEvent(new OpenScreen().Set("MailComposeScreen", new MailComposeScreenParameters().Set(receiver)));
			GameStart.RunUntil(() => screens.IsScreenActive("MailComposeScreen") && Object.FindObjectOfType<MailComposeScreen>().IsInitialized);
			return Object.FindObjectOfType<MailComposeScreen>();
		}

		/// <summary>The mails screen as the chat footer's mail button opens it (on the battle reports), then its inbox tab (or the alliance or saved tab).</summary>
		private static MailsScreen OpenTheInbox(Category category = Category.Inbox)
		{
			// Callers arrange exactly one mail of the requested category. The test waits for it to
			// reach MailSystem before opening the screen.
			GameStart.RunUntil(() => Systems.Get<MailSystem>().GetMailsByType(category).Count == 1);
			var screens = Object.FindObjectOfType<ScreenManager>();
			Press(Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>().transform.Find("HudMailButton").GetComponent<ExpandingButton>());   // the HUD's mail button
			// Waiting for the screen to be initialized as well as active.
			GameStart.RunUntil(() => screens.IsScreenActive("MailsScreen") && Object.FindObjectOfType<MailsScreen>().IsInitialized);
			var screen = Object.FindObjectOfType<MailsScreen>();
			// The screen opens on its battle reports tab, which is empty in these tests, so no
			// entries are shown yet.
			Assert.Empty(screen.GetComponentsInChildren<MailEntry>());
			// Tab index by category: Inbox → 1, Alliance → 2, anything else → 4 (the Saved tab).
			// For example, Category.Saved selects 4.
			Press(screen.transform.Find("Tabs").GetComponentsInChildren<TabBarButton>()[category == Category.Inbox ? 1 : category == Category.Alliance ? 2 : 4].GetComponentInChildren<ExpandingButton>());
			return screen;
		}


		/// <summary>On the mails screen's list of two: opens the first mail, leaves it at once and opens the second, the server holding its replies until both were asked for.</summary>
		private void OpenTheFirstMailLeaveItAndOpenTheSecond<TDetails>() where TDetails : MailDetailsContentWidget
		{
			// The second mail's data is captured before anything opens, so it can later be matched
			// by reference.
			MailData second = Shown<MailsScreen>().GetComponentsInChildren<MailEntry>()[1].Model.MailData;
			// On a slow line: the server answers once both were opened, the first's details first.
			lock (_server.WorldLock)
			{
				// Both opens happen inside the lock. Server handling, which takes the same lock,
				// therefore waits until the block ends.
				Press(Shown<MailsScreen>().GetComponentsInChildren<MailEntry>()[0].GetComponentInChildren<DefaultButtonWidget>());
				// The details widget appears before its data does.
				GameStart.RunUntil(() => Shown<TDetails>() != null);
				// Escape leaves the details, going back to the list.
				Input.PressKey(KeyCode.Escape);
				GameStart.RunUntil(() => Shown<TDetails>() == null && Shown<MailsScreen>() != null);
				// The second entry is found by comparing MailData references.
				Press(Shown<MailsScreen>().GetComponentsInChildren<MailEntry>().Single(entry => entry.Model.MailData == second).GetComponentInChildren<DefaultButtonWidget>());
				// The test waits until the widget's model is the second mail. After the lock is
				// released, the first mail's late reply must not replace it.
				GameStart.RunUntil(() => Shown<TDetails>()?.Model.MailData == second);
			}
		}

		/// <summary>
		/// Sends a command past the UI and requires the server to accept it. The test waits until
		/// the promise is no longer Pending.
		/// </summary>
		private void Send(IClientServerCommand command)
		{
			IPromise sent = _network.SendCommand(command);
			GameStart.RunUntil(() => sent.State != Statuses.Pending);
			Assert.Equal(Statuses.Resolved, sent.State);
		}

		/// <summary>
		/// Requires the server to refuse the command, so the promise ends as Rejected.
		/// </summary>
		private void Refused(IClientServerCommand command)
		{
			IPromise sent = _network.SendCommand(command);
			GameStart.RunUntil(() => sent.State != Statuses.Pending);
			Assert.Equal(Statuses.Rejected, sent.State);
		}
	}
}
