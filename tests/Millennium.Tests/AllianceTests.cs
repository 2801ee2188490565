/*
 * Drives the game's alliance features from start to finish. Each test raises game events, presses
 * shown widgets or sends raw commands from the logged-in client, then checks the client's alliance
 * systems and the server World's records. The constructor restarts the game, subscribes to the
 * server alliance events and logs in against a fresh server that saves into a unique temp folder.
 * Dispose undoes this in reverse order. Other players are registered directly on the World, or
 * logged in on another device stream, so their actions reach the player through the server.
 * Helpers wait with GameStart.RunUntil and assert whether a command's promise resolves or is
 * rejected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Alliance.General;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using GameServer;
using PELSALIA.Millennium;
using UnityEngine;
using Xunit;

namespace Millennium.Tests
{
	/// <summary>
	/// The alliance jobs through the game's own alliance commands, from Start's set-up, against the
	/// game-server stand-in; the other players' part is played on the server's World.
	/// </summary>
	[Collection("Engine")]
	public class AllianceTests : IDisposable
	{
		/// <summary>
		/// Consumable id passed as the item to ChangeAllianceSymbolCommand. When the player holds
		/// none, the symbol tests expect 200 of stat 1 to be taken for it (250 → 50).
		/// </summary>
		private const int SymbolChange = 3006;
		/// <summary>
		/// Consumable id used as the alliance store, catalog and wish-list item. Its store entry
		/// shows its effect as "00:05:00"; it costs 30 loyalty points in the store and 100 funds in
		/// the catalog.
		/// </summary>
		private const int TimeSkip = 3001;
		/// <summary>
		/// Key into the player's server Stats for loyalty points. The store tests set it directly
		/// (100, then 10) to decide whether a store purchase can be paid.
		/// </summary>
		private const int LoyaltyPoints = 16;

		/// <summary>
		/// One folder per test instance, because xUnit builds a new class instance for each test.
		/// The "N" format gives 32 hex digits with no hyphens, so names never clash; Dispose
		/// deletes the folder and everything in it.
		/// </summary>
		private readonly string _save = Path.Combine(Path.GetTempPath(), "alliance-tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// A field initializer, so the server is already running before the constructor body calls
		/// GameStart.Restart and logs in against it.
		/// </summary>
		private readonly Server _server = GameStart.StartServer();
		/// <summary>
		/// Holds the latest event of each listened type, keyed by type; a newer event of the same
		/// type overwrites the older one. Event&lt;T&gt; reads the entry and removes it.
		/// </summary>
		private readonly Dictionary<Type, object> _last = new Dictionary<Type, object>();
		/// <summary>
		/// Unsubscribe actions gathered by Listen&lt;T&gt;. Dispose runs them so no listener keeps
		/// writing into a finished test's dictionary.
		/// </summary>
		private readonly List<Action> _removeListeners = new List<Action>();
		/// <summary>
		/// The client's network system, read after login; Send and Refused push raw commands
		/// through it and watch the returned promise.
		/// </summary>
		private readonly ISendCommand _network;
		/// <summary>
		/// The server-side record of the logged-in player. Tests change its stats, tasks and rank
		/// directly to set up cases the client must then observe.
		/// </summary>
		private readonly PlayerState _player;

		public AllianceTests()
		{
			// Reset first, so each test starts from a clean game whatever the previous test left
			// behind.
			GameStart.Restart();
			// Listeners are added before login so any of these server events sent while logging in
			// is already captured in _last.
			Listen<ServerCreatedAllianceEvent>();
			Listen<ServerJoinedAllianceEvent>();
			Listen<ServerAllianceMembersUpdatedEvent>();
			Listen<ServerAllianceMemberUpdatedEvent>();
			Listen<ServerAllianceMemberKickedEvent>();
			Listen<ServerDecidedAllianceCandidateApplicationEvent>();
			Listen<ServerUpdatedPlayerSaveEvent>();
			Listen<ServerAllianceLeftEvent>();
			Listen<ServerAllianceUpdatedEvent>();
			// Logs the client in against this test's server and saves into this test's folder. The
			// later lines depend on it: the network system and AccountSystem.PlayerId exist only
			// after login.
			GameStart.StartAndLogIn(_server, _save);
			_network = Systems.Get<CoreNetworkSystem>();
			// Looks up the server's record for the id the client logged in with, so server-side
			// changes to _player are seen by the client on its next update.
			_player = _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
		}

		public void Dispose()
		{
			// Listeners go first, then the game reset, then the server stop. The temp folder is
			// deleted last, once nothing writes to it any more.
			foreach (Action remove in _removeListeners)
				remove();
			GameStart.Restart();
			_server.Stop();
			// Directory.Delete throws when the folder is missing, hence the check; true deletes
			// the contents recursively.
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		[Fact]
		public void PlayerFoundsAnAlliance_TakesInAnApplicant_KicksHim_AndLeavesTheEmptyAllianceWhichEnds()
		{
			var alliances = Systems.Get<AllianceSystem>();
			// The first founding is free. Once an alliance exists the flag turns false and a
			// second founding is quoted at 200, checked below.
			Assert.True(alliances.IsAllianceCreationCostless);
			// The Set arguments appear to be name, description, a value of 1, the language id 7001
			// and the tag; the later assertions read back name "Guard" and tag "GRD".
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "We ride at dawn", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.AllianceId > 0);
			AllianceState alliance = _server.World.FindAlliance(alliances.AllianceId);
			// Comparing object arrays checks the three values element by element in one assertion,
			// and a failure shows all three side by side.
			Assert.Equal(new object[] { "Guard", "GRD", _player.Id }, new object[] { alliance.Name, alliance.Tag, alliance.LeaderId });
			// The founder holds the leader rank, so every leader-only right (such as disbanding,
			// checked below) is open to the player.
			Assert.Equal(World.LeaderRank, alliances.CurrentAllianceRankWodId);
			Assert.False(alliances.IsAllianceCreationCostless);
			Assert.Equal(200, alliances.SecondAllianceCreationCost);
			Assert.True(alliances.AllianceRightsRankHandler.CanDisbandAlliance());

			PlayerState applicant = OtherPlayer();
			// The applicant is put on the server list directly, without an application command, so
			// the accept decision has someone to accept.
			alliance.Applicants.Add(applicant.Id);
			EventsManager.SendEvent(new DecideAllianceCandidateApplicationEvent().Set(alliance.Id, applicant.Id, AllianceApplicationDecision.Accept));
			// Waits on the server record, not the client, because the applicant has no client in
			// this test.
			GameStart.RunUntil(() => applicant.AllianceId == alliance.Id);
			EventsManager.SendEvent(new KickAllianceMemberEvent().Set(alliance.Id, new List<long> { applicant.Id }));
			// A kick clears the member's alliance id to 0 on the server.
			GameStart.RunUntil(() => applicant.AllianceId == 0);

			// The leader leaves while the only member, which is allowed.
			// ImpossibleAllianceRequestsAreRefusedAndChangeNothing shows a leader with others left
			// is refused.
			EventsManager.SendEvent(new LeaveAllianceEvent().Set(alliance.Id));
			// Both sides must agree: the client drops its alliance, and the server clears the
			// player's alliance id.
			GameStart.RunUntil(() => alliances.PlayerAlliance == null && _player.AllianceId == 0);
			// An alliance left empty by its last member is removed from the World.
			Assert.Null(_server.World.FindAlliance(alliance.Id));
		}

		[Fact]
		public void PlayerFoundsAnAllianceOnTheCreateAllianceScreen_ByItsButtonAndTheConfirmation()
		{
			var alliances = Systems.Get<AllianceSystem>();
			var screens = UnityEngine.Object.FindObjectOfType<ScreenManager>();
			var buildings = Systems.Get<MillenniumBuildingSystem>();
			// Set inside the RunUntil condition below, so the lambda that opens the tab hands the
			// found button on to the press.
			ExpandingButton found = null;
			// Used twice: once while the command centre is too low, and again after the upgrades,
			// each time pressing the found tab's button on a freshly opened screen.
			Action openFoundTab = () =>
			{
				// Opened as the game's go-to opens it, on its join tab; the found tab's button.
				EventsManager.SendEvent(new OpenScreen().Set("CreateAllianceScreen", new ScreenWithTabsParameters().Set(alliances.AllianceHelper.JoinAllianceTab.AssetName)));
				// The condition both waits and assigns. ?. keeps it null while the screen is not
				// shown, and the first ScreenTabButton's ExpandingButton is taken as the found
				// tab's button.
				GameStart.RunUntil(() => GameStart.Shown<JoinAllianceTab>() != null && (found = GameStart.Shown<CreateAllianceScreen>()?.GetComponentsInChildren<ScreenTabButton>()[0].GetComponentInChildren<ExpandingButton>()) != null);
				GameStart.Press(found);
			};
			// A new player's mining rig, the command centre, is short of level 5: the refusal's dialog.
			openFoundTab();
			// The refusal is a generic dialog rather than the tab, because the level check is made
			// when the tab button is pressed.
			GameStart.RunUntil(() => GameStart.Shown<GenericDialog>() != null);
			Assert.Equal("Your command center must reach level 5 to found an alliance.", GameStart.Shown<GenericDialog>().transform.Find("Label").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			// The dialog is dismissed and the screen closed, so the second openFoundTab starts on
			// a fresh screen.
			GameStart.Press(GameStart.Shown<GenericDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			EventsManager.SendEvent<CloseActiveScreen>(null);
			// Upgraded to level 5, each upgrade's timer run out.
			while (buildings.GetMiningRigLevel() < 5)
			{
				// One level per loop turn. The loop ends only once the mining rig reports level 5;
				// each turn builds the next level's building id for slot 1.
				EventsManager.SendEvent(new ConstructBuildingEvent().Set(1, buildings.GetNextLevelBuildingId(1)));
				// Waits until the server has the task and the client's task system tracks a
				// building task, so both sides can be set to finished.
				GameStart.RunUntil(() => _player.BuildingTasks.Count == 1 && Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING") != null);
				// Both sides are ended: the server's task end moves to now, and the client's task
				// gets 0 seconds left. The next wait needs the server's task list empty and the
				// client no longer showing slot 1 under construction.
				_player.BuildingTasks[0].End = DateTime.UtcNow;
				Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING").SecondsLeft = 0;
				GameStart.RunUntil(() => _player.BuildingTasks.Count == 0 && !buildings.IsBuildingUnderConstruction(1));
			}
			// The earlier close must have taken effect before the tab is opened again, or the open
			// could land on the old screen.
			GameStart.RunUntil(() => !screens.IsScreenActive("CreateAllianceScreen"));
			openFoundTab();
			// The tab's canvas being enabled marks the found tab as the visible one, not just
			// loaded.
			GameStart.RunUntil(() => GameStart.Shown<CreateAllianceTab>()?.GetComponent<Canvas>().enabled == true);
			var tab = GameStart.Shown<CreateAllianceTab>();
			// The submit button is read once and reused. Its interactable flag is what each input
			// change below is checked against.
			DefaultButtonWidget form = tab.transform.Find("Form").GetComponentInChildren<DefaultButtonWidget>();
			tab.transform.Find("Name").GetComponentInChildren<InputFieldWidget>().InputText = "Guard";
			tab.transform.Find("Name").GetComponentInChildren<InputFieldWidget>().InputText = "Guard ";   // a space typed after it, which the founded name leaves out
			Assert.False(form.GetComponent<UnityEngine.UI.Button>().interactable);   // the tag is still missing
			// "G!" has a non-letter and only two characters, breaking both parts of the rule the
			// row shows below.
			tab.transform.Find("Tag").GetComponentInChildren<InputFieldWidget>().InputText = "G!";
			Assert.False(form.GetComponent<UnityEngine.UI.Button>().interactable);   // a bad tag, whose rule the tag's row tells
			// Array.ConvertAll collects every text under the Tag row, so the rule's text is found
			// wherever it sits in the row.
			Assert.Contains("Letters, digits and single spaces, at least 3", Array.ConvertAll(tab.transform.Find("Tag").GetComponentsInChildren<TMPro.TMP_Text>(), t => t.text));
			tab.transform.Find("Tag").GetComponentInChildren<InputFieldWidget>().InputText = "GRD";
			// With a valid name and tag the button is clickable; its onClick is invoked directly
			// to submit the form.
			form.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

			// Waits for the dialog to be initialized, because its action bar is not ready to press
			// before then.
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectOfType<AllianceConsumableConfirmationDialog>()?.IsInitialized == true);
			UnityEngine.Object.FindObjectOfType<AllianceConsumableConfirmationDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			// The created alliance closes the screen; a dialog tells the founder.
			GameStart.RunUntil(() => alliances.AllianceId > 0 && !screens.IsScreenActive("CreateAllianceScreen") && GameStart.Shown<DialogWithDynamicLabel>() != null);
			// The message names the alliance as "[tag] name"; "Guard" here has no trailing space.
			Assert.Equal("You founded [GRD] Guard.", GameStart.Shown<DialogWithDynamicLabel>().transform.Find("Content").GetComponentInChildren<TMPro.TMP_Text>().text);
			AllianceState alliance = _server.World.FindAlliance(alliances.AllianceId);
			Assert.Equal(new object[] { "Guard", "GRD", _player.Id }, new object[] { alliance.Name, alliance.Tag, alliance.LeaderId });
		}

		[Fact]
		public void FoundingWithATakenName_IsRefusedInItsDialog()
		{
			// The World creates the alliance directly under another player, so the name and tag
			// are taken without any client step.
			_server.World.CreateAlliance(OtherPlayer(), "Guard", "GRD", "", 7001, 1);
			// "guard" differs only in case from the taken "Guard" yet is refused, so the name
			// check ignores case.
			EventsManager.SendEvent(new CreateAllianceEvent().Set("guard", "", 1, 7001, "NEW"));
			// Returns an empty array while no dialog is shown, so IndexOf gives -1 and the wait
			// goes on rather than throwing.
			Func<string[]> texts = () => Array.ConvertAll(GameStart.Shown<DialogWithDynamicLabel>()?.GetComponentsInChildren<TMPro.TMP_Text>() ?? new TMPro.TMP_Text[0], t => t.text);
			GameStart.RunUntil(() => Array.IndexOf(texts(), "The name or tag is empty or already taken.") >= 0);
			Assert.Contains("Invalid name", texts());
			// The refused founding leaves the player with no alliance id.
			Assert.Equal(0, Systems.Get<AllianceSystem>().AllianceId);
		}

		[Fact]
		public void LeaderChangesTheAlliancesLanguageOnItsScreen_FromManage()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			// Waits for the founded alliance's language id to reach the client, so the screen
			// starts from 7001.
			GameStart.RunUntil(() => alliances.PlayerAlliance?.AllianceLanguageWodId == 7001);
			AllianceState alliance = _server.World.FindAlliance(alliances.AllianceId);
			// The leader's manage categories include the language choice; the test only goes on
			// because the rank allows it.
			Assert.Contains((int)ManageAllianceScreenCategoryType.ChooseLanguage, alliances.AllianceManageHandler.GetManageAllianceScreenCategories());

			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.ChooseLanguage);
			var screen = ShownScreen<ElroRia.Millenium.Alliance.Widgets.ChooseAllianceLanguage.ChooseAllianceLanguageScreen>();
			// Two language entries are offered; the wait covers the list being built after the
			// screen shows.
			GameStart.RunUntil(() => screen.GetComponentsInChildren<ElroRia.Millenium.Quest.Widgets.AllianceLanguageEntry>().Length == 2);
			// The entry is found by its label "French" and pressed through its button. Confirm
			// then sends the change.
			GameStart.Press(Array.Find(screen.GetComponentsInChildren<ElroRia.Millenium.Quest.Widgets.AllianceLanguageEntry>(), e => e.GetComponentInChildren<TMPro.TMP_Text>().text == "French").GetComponentInChildren<ExpandingButton>());
			GameStart.Press(Array.Find(screen.GetComponentsInChildren<DefaultButtonWidget>(), b => b.GetComponentInChildren<TMPro.TMP_Text>().text == "Confirm"));
			// Selecting French and confirming gives language id 7002, on the client here and on
			// the server below.
			GameStart.RunUntil(() => alliances.PlayerAlliance.AllianceLanguageWodId == 7002);
			Assert.Equal(7002, alliance.LanguageWodId);
		}

		[Fact]
		public void TheAllianceUpdateNotice_TellsTheMemberOfJoinsLeavesAndTheNewHeadline()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.AllianceId > 0);
			AllianceState alliance = _server.World.FindAlliance(alliances.AllianceId);
			// Fetches the member list once, so the handler has a list for later server updates to
			// change. At first it holds only the founder.
			alliances.AllianceMemberHandler.FetchAllianceMembers(alliance.Id);
			GameStart.RunUntil(() => alliances.AllianceMemberHandler.GetAllianceMembers().Count == 1);

			// Others join and leave, an officer changes the headline: the server tells the member.
			PlayerState joined = OtherPlayer();
			PlayerState officer = OtherPlayer();
			// Joins on the server, which tells the logged-in member. Here the member list grows
			// from 1 to 3.
			AllianceHandlers.Join(_server, alliance, joined);
			AllianceHandlers.Join(_server, alliance, officer);
			GameStart.RunUntil(() => alliances.AllianceMemberHandler.GetAllianceMembers().Count == 3);
			// The lookup by name returns the member's id, which must be the id the server gave the
			// joined player.
			Assert.Equal(joined.Id, alliances.AllianceMemberHandler.FindAllianceMemberByName(joined.Name));
			Assert.Equal(3, alliances.PlayerAlliance.AllianceSize.CurrentAllianceSize);   // the header's count
			// A leave through the server takes the member out of the client's list and lowers the
			// header count from 3 to 2.
			AllianceHandlers.Leave(_server, alliance, joined);
			GameStart.RunUntil(() => alliances.AllianceMemberHandler.GetAllianceMembers().Count == 2);
			Assert.False(alliances.AllianceMemberHandler.GetAllianceMembers().ContainsKey(joined.Id));
			Assert.Equal(2, alliances.PlayerAlliance.AllianceSize.CurrentAllianceSize);

			// The headline is changed on the server record first, so ToMessage below carries the
			// new text in the notice.
			alliance.Headline = "Hold the pass";
			// Sent as coming from the officer; the logged-in member hears of it only through this
			// notice.
			AllianceHandlers.Notify(_server, alliance, new AllianceUpdateNotice { UpdatedAlliance = _server.World.ToMessage(alliance) }, officer);
			GameStart.RunUntil(() => alliances.PlayerAlliance?.AllianceHeadline == "Hold the pass");

			// The next login tells the leader its alliance and rank, its store and wish list.
			alliance.Store[TimeSkip] = 1;
			alliance.Wishes[TimeSkip] = new List<long> { officer.Id };
			GameStart.StartAndLogIn(_server, _save);
			// Systems are read again after the new login instead of reusing the earlier
			// references.
			alliances = Systems.Get<AllianceSystem>();
			var inventory = Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>();
			// The store count is read under the alliance store's id, kept apart from the player's
			// own inventory.
			GameStart.RunUntil(() => alliances.PlayerAlliance?.AllianceName == "Guard" && inventory.GetConsumableCountById(TimeSkip, Systems.Get<ElroRia.Moonshots.Millenium.Consumables.ConsumablesSystem>().AllianceStoreId) == 1);
			Assert.Equal(new List<long> { officer.Id }, inventory.ConsumableAllianceCatalogWishInventory[TimeSkip]);
			// After the login the leader still has the leader rank, is marked as having been in an
			// alliance, and keeps the disband right.
			Assert.Equal(new object[] { World.LeaderRank, true, true }, new object[] { alliances.CurrentAllianceRankWodId, alliances.HasEverBeenInAlliance, alliances.AllianceRightsRankHandler.CanDisbandAlliance() });
		}

		[Fact]
		public void InvitedPlayerAcceptsTheInvitationOnTheInvitationsTab_AndJoinsAtTheLowestRank()
		{
			var alliances = Systems.Get<AllianceSystem>();
			// The alliance belongs to another registered player, so the logged-in player can only
			// enter it by invitation.
			AllianceState alliance = _server.World.CreateAlliance(OtherPlayer(), "Wardens", "WRD", "", 7001, 1);
			// Closed recruitment means the invitation, not an open join, lets the player in.
			alliance.Recruitment = OpenRecruitmentOption.Closed;
			// Invites on the server. The wait below checks the client's received-invitations list
			// got it.
			AllianceHandlers.Invite(_server, alliance, _player);
			GameStart.RunUntil(() => alliances.AllianceRecruitmentHandler.AllianceReceivedInvitationsList.Exists(i => i.AllianceId == alliance.Id));

			// The create screen's join tab fetches the candidates; its invitations tab lists the
			// invitation, whose button accepts it.
			EventsManager.SendEvent(new OpenScreen().Set("CreateAllianceScreen", new ScreenWithTabsParameters().Set(alliances.AllianceHelper.JoinAllianceTab.AssetName)));
			// The join tab fetches candidates, so the alliance must appear as a candidate before
			// the invitation row can show its data.
			GameStart.RunUntil(() => alliances.GetAllianceCandidateById(alliance.Id) != null && GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.JoinAllianceTab>() != null);
			// The third tab button of the create screen is the invitations tab.
			ScreenTabButton invitationsTab = UnityEngine.Object.FindObjectOfType<CreateAllianceScreen>().GetComponentsInChildren<ScreenTabButton>()[2];
			GameStart.RunUntil(() => invitationsTab.GetComponentInChildren<BadgeWidget>() != null);   // its badge counts the invitation
			Assert.Equal("1", invitationsTab.GetComponentInChildren<BadgeWidget>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			GameStart.Press(invitationsTab.GetComponentInChildren<ExpandingButton>());
			// Finds the initialized entry in the received-invitations category and takes its
			// Decide button. It is null until the tab has built that row.
			Func<DefaultButtonWidget> accept = () => Array.Find(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Alliance.Widgets.JoinAlliance.JoinAllianceEntry>(),
				e => e.IsInitialized && e.Model.InviteTypes == ElroRia.Millenium.Alliance.Widgets.AllianceInvitesTab.BaseAllianceInvitesCategoryType.ReceivedInvitations)?.transform.Find("Decide").GetComponentInChildren<DefaultButtonWidget>();
			GameStart.RunUntil(() => accept() != null);
			GameStart.Press(accept());
			// The accepted invitation makes the player a member on the client.
			GameStart.RunUntil(() => alliances.AllianceId == alliance.Id);
			// Anyone joining by invitation gets the lowest rank.
			Assert.Equal(World.LowestRank, alliances.CurrentAllianceRankWodId);
			// The leader and the player.
			Assert.Equal(2, alliance.Members.Count);
		}

		[Fact]
		public void MemberAsksHelpForItsRunningTask_AndHelpsAnotherMembersTask()
		{
			var alliances = Systems.Get<AllianceSystem>();
			PlayerState other = OtherPlayer();
			AllianceState alliance = _server.World.CreateAlliance(other, "Wardens", "WRD", "", 7001, 1);
			DateTime now = DateTime.UtcNow;
			// Tasks are built by hand with fixed ids and one hour to run. Help requests and helps
			// name a task by its id, so these ids must differ.
			var othersTask = new PlayerState.TimedTask { Id = 9001, SlotId = 3, Start = now, End = now.AddHours(1) };
			other.BuildingTasks.Add(othersTask);
			// The ally's request is put straight on the alliance, so the join below brings one
			// request for the player to help.
			alliance.Helps.Add(new HelpRequest { MemberId = other.Id, Task = othersTask });
			var myTask = new PlayerState.TimedTask { Id = 9002, SlotId = 4, Start = now, End = now.AddHours(1) };
			// The player's own task sits on the server record so the seek-help command below finds
			// it by id 9002.
			_player.BuildingTasks.Add(myTask);
			// Invited first, then joined through the client's own join event.
			AllianceHandlers.Invite(_server, alliance, _player);
			EventsManager.SendEvent(new JoinAllianceEvent().Set(alliance.Id));
			// The joined member's help list comes with the join.
			GameStart.RunUntil(() => alliances.AllianceHelpHandler.GetOtherPlayerHelpRequests().Count == 1);

			// Asks help for the player's own task; the server records a request for that very task
			// object.
			EventsManager.SendEvent(new SeekForAllianceHelpEvent().Set(alliance.Id, myTask.Id));
			GameStart.RunUntil(() => alliance.Helps.Exists(h => h.Task == myTask));
			// The day's tenth help reaches a step of the daily help bar: loyalty points and alliance funds.
			_player.HelpDay = now.Date;
			_player.HelpGiven = 9;
			// Helps the ally's task, found by its task id.
			EventsManager.SendEvent(new HelpAllianceMembersEvent().Set(alliance.Id, new List<long> { othersTask.Id }));
			GameStart.RunUntil(() => othersTask.End < now.AddHours(1));
			// One help took 60 seconds off: now + 1h becomes now + 1h − 60s.
			Assert.Equal(now.AddHours(1).AddSeconds(-60), othersTask.End);
			// The tenth help gives 10 loyalty points on the client, and the server puts 100 into
			// the alliance funds.
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().LoyaltyPoints.CurrentValue == 10);
			Assert.Equal(100, alliance.Funds);
			// A request the player has already helped leaves the client's list of others'
			// requests, which falls from 1 to 0.
			GameStart.RunUntil(() => alliances.AllianceHelpHandler.GetOtherPlayerHelpRequests().Count == 0);
			// The server records the helper on the request, so the same player is not counted
			// twice for it.
			Assert.Equal(new List<long> { _player.Id }, alliance.Helps.Find(h => h.Task == othersTask).Helpers);
		}

		[Fact]
		public void MemberOpensTheHelpScreenByTheHudsHelpButton_AndHelpsAnAllysTaskByItsButton()
		{
			var alliances = Systems.Get<AllianceSystem>();
			PlayerState other = OtherPlayer();
			AllianceState alliance = _server.World.CreateAlliance(other, "Wardens", "WRD", "", 7001, 1);
			// The ally upgrades its command centre on its device (a help names a task by its id alone).
			using var device = GameStart.LogInOnAnotherDevice(_server, other);
			// Building in slot 1 with building id 300102. The base id is set to the ally's base
			// because the command goes out on the ally's stream.
			var build = new ConstructBuildingCommand(1, 300102, false);
			build.Request.BaseId = other.BaseId;
			// The command's bytes are written straight onto the ally's stream, and the server
			// handles it as the ally's own request.
			build.GetBinaryCommand().WriteTo(device.GetStream());
			GameStart.RunUntil(() => other.BuildingTasks.Count == 1);
			PlayerState.TimedTask othersTask = other.BuildingTasks[0];
			// The task end is kept so the help later can be seen as an earlier end.
			DateTime end = othersTask.End;
			alliance.Helps.Add(new HelpRequest { MemberId = other.Id, Task = othersTask });
			AllianceHandlers.Invite(_server, alliance, _player);
			EventsManager.SendEvent(new JoinAllianceEvent().Set(alliance.Id));
			GameStart.RunUntil(() => alliances.AllianceId == alliance.Id);

			// At the next login the ally's request puts the help button in the HUD; it opens the help screen.
			GameStart.StartAndLogIn(_server, _save);
			alliances = Systems.Get<AllianceSystem>();
			HudFloatingActionButtonDefault hudHelp = null;
			// Assigns the HUD help button within the condition and waits until it is both found
			// and initialized.
			GameStart.RunUntil(() => (hudHelp = GameStart.Shown<HudFloatingAction>().transform.Find("AllianceHelp").GetComponentInChildren<HudFloatingActionButtonDefault>()) != null && hudHelp.IsInitialized);
			// It counts on the HUD's Alliance button and on the alliance screen's Help entry.
			Func<Widget, string> badge = w => w.GetComponentInChildren<BadgeWidget>()?.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
			AllianceButton allianceButton = GameStart.Shown<AllianceButton>();
			GameStart.RunUntil(() => badge(allianceButton) == "1");
			GameStart.Press(allianceButton);
			AllianceScreen allianceScreen = null;
			GameStart.RunUntil(() => (allianceScreen = GameStart.Shown<AllianceScreen>()) != null);
			// The alliance screen's help entry is found by its category id in the "Options" list.
			Widget helpEntry = allianceScreen.GetComponentInLayoutSlot<EntryList>("Options").GetEntryWidgetById((int)AllianceScreenCategoryType.AllianceHelp);
			GameStart.RunUntil(() => badge(helpEntry) == "1");
			// The HUD button opens the help screen; its rows are then found by the task id of each
			// request.
			GameStart.Press(hudHelp);
			// Finds the row for the ally's task, or null once the row has left the screen.
			Func<ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen.AllianceHelpScreenEntry> row = () => Array.Find(
				UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen.AllianceHelpScreenEntry>(), e => e.IsInitialized && e.Model.GetTaskIdFromHelp() == othersTask.Id);
			GameStart.RunUntil(() => row() != null);
			DefaultButtonWidget help = row().GetComponentInChildren<DefaultButtonWidget>();
			// The help button shows on another member's request.
			Assert.True(help.Visible);
			GameStart.Press(help);
			// The screen sends its batch of helps a moment later; the ally's task is shortened and
			// the row leaves the screen for the empty list's label.
			GameStart.RunUntil(() => othersTask.End < end);
			Assert.Equal(new List<long> { _player.Id }, alliance.Helps.Find(h => h.Task == othersTask).Helpers);
			var screen = GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen.AllianceHelpScreen>();
			LabelWidget empty = Array.Find(screen.GetComponentsInChildren<Slot>(), slot => slot.name == "EmptyList").GetComponentInChildren<LabelWidget>(true);
			// The row goes and the empty-list label becomes visible. GetComponentInChildren(true)
			// finds the label even while it is inactive.
			GameStart.RunUntil(() => row() == null && empty.Visible);
			// Both badges go away because no request is left for the player to help.
			GameStart.RunUntil(() => badge(allianceButton) == null && badge(helpEntry) == null);
			allianceScreen.Close();

			// The player upgrades the command centre and asks help by the HUD task's button; the screen,
			// opened again, lists the request without a help button for the asker.
			screen.Close();
			// The player's own upgrade in slot 1. The server gives the task a fresh id, checked
			// below against the ally's.
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(1, 300102));
			PlayerState.TimedTask myTask = null;
			GameStart.RunUntil(() => (myTask = _player.BuildingTasks.Find(t => t.SlotId == 1)) != null);
			// Different task ids keep the two requests apart in the rows, which are looked up by
			// task id.
			Assert.NotEqual(othersTask.Id, myTask.Id);
			ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget entry = null;
			// Waits for a HUD task entry whose active task is help-eligible and may still ask
			// help; the pattern variable checks both at once.
			GameStart.RunUntil(() => (entry = GameStart.Shown<ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget>()) != null && entry.Model.ActiveTask is IAllianceHelpEligibleTask task && task.CanRequestHelp);
			// The entry's action widget is the ask-help button. The server then lists a request
			// for the player's task.
			GameStart.Press(entry.GetActionWidget());
			GameStart.RunUntil(() => alliance.Helps.Exists(h => h.Task == myTask));
			// Opens the help screen by its category name, the same name the alliance screen uses
			// for its help entry.
			EventsManager.SendEvent(new OpenScreen().Set(alliances.AllianceHelper.GetAllianceScreenCategoryNameByType(AllianceScreenCategoryType.AllianceHelp)));
			Func<ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen.AllianceHelpScreenEntry> mine = () => Array.Find(
				UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen.AllianceHelpScreenEntry>(), e => e.IsInitialized && e.Model.GetTaskIdFromHelp() == myTask.Id);
			GameStart.RunUntil(() => mine() != null);
			// GetComponentInChildren(true) also finds an inactive button, so the check proves the
			// asker's own row keeps its help button hidden.
			Assert.False(mine().GetComponentInChildren<DefaultButtonWidget>(true).Visible);
			// The ally helps it on its device: the player's task is told its new end.
			new HelpAllianceMembersCommand(alliance.Id, new List<long> { myTask.Id }).GetBinaryCommand().WriteTo(device.GetStream());
			// Less than 850 seconds left shows the ally's help reached the client's task.
			GameStart.RunUntil(() => entry.Model.ActiveTask.SecondsLeft < 850);
			// The player cancels the upgrade (the task screen's confirmed cancel): its request goes too.
			entry.Model.ActiveTask.OnCancel();
			// (read while the server's thread removes it: a slot at the list's end may be empty then)
			GameStart.RunUntil(() => !alliance.Helps.Exists(h => h?.Task == myTask));
		}

		[Fact]
		public void MemberTakesAnItemOnTheAllianceStoreScreen_WishesForItInTheCatalog_AndBuysItThereOncePromoted_EachBuyReadingItsPrice()
		{
			var alliances = Systems.Get<AllianceSystem>();
			var consumables = Systems.Get<ElroRia.Moonshots.Millenium.Consumables.ConsumablesSystem>();
			var inventory = Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>();
			var stats = Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>();
			PlayerState leader = OtherPlayer();
			AllianceState alliance = _server.World.CreateAlliance(leader, "Wardens", "WRD", "", 7001, 1);
			// Setup is made on the server before the join: 250 funds, one item in the store, the
			// leader's wish for it, and 100 loyalty points.
			alliance.Funds = 250;
			alliance.Store[TimeSkip] = 1;
			alliance.Wishes[TimeSkip] = new List<long> { leader.Id };
			_player.Stats[LoyaltyPoints] = 100;
			// The join brings the alliance's funds, the member's loyalty points and the wish list.
			EventsManager.SendEvent(new JoinAllianceEvent().Set(alliance.Id));
			// Waits for both the funds and the wish list, so the store screen opens with the
			// joined data.
			GameStart.RunUntil(() => stats.AllianceFund.CurrentValue == 250 && inventory.ConsumableAllianceCatalogWishInventory.ContainsKey(TimeSkip));
			alliances.AllianceManageHandler.PerformActionByAllianceScreenCategoryType(AllianceScreenCategoryType.AllianceStore);
			var screen = ShownScreen<ElroRia.Millenium.Consumables.Widgets.AllianceStoreConsumableScreen>();

			// The store's item for 30 loyalty points (ConsumablesMetadata), its effect shown as a time, by its buy button.
			Assert.Equal("00:05:00", PressItem(TimeSkip).transform.Find("EffectValue").GetComponentInChildren<TMPro.TMP_Text>().text);
			// The panel's Buy reads its price, as the player store's does.
			Func<DefaultButtonWidget, string> price = button => button.transform.Find("Inline/Text")?.GetComponent<TMPro.TMP_Text>().text;
			Assert.Equal("30", price(GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.ConsumableUseInStoreWidget>().transform.Find("Buy").GetComponentInChildren<DefaultButtonWidget>()));
			// Takes the store's only item into the player's own inventory for 30 loyalty points.
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.ConsumableUseInStoreWidget>().transform.Find("Buy").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => inventory.GetConsumableCountById(TimeSkip, consumables.PlayerStoreId) == 1);
			// 100 − 30 = 70 loyalty points. The store held one, so its entry is gone from the
			// server's store.
			Assert.Equal(new object[] { 70.0, false }, new object[] { stats.LoyaltyPoints.CurrentValue, alliance.Store.ContainsKey(TimeSkip) });

			// The header's button turns to the catalog, where a plain member's press wishes and unwishes.
			GameStart.Press(screen.transform.Find("Header").GetComponentInChildren<DefaultButtonWidget>());
			PressItem(TimeSkip);
			// A plain member's press adds a wish: the leader's and the player's make 2.
			GameStart.RunUntil(() => inventory.ConsumableAllianceCatalogWishInventory[TimeSkip].Count == 2);
			// The item shows its wishes' count.
			GameStart.RunUntil(() => Array.Find(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Consumables.Widgets.Items.ConsumableAllianceVote>(), v => v.IsInitialized && v.GetComponentInParent<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry>().Model.ConsumableId == TimeSkip)?.GetComponentInChildren<TMPro.TMP_Text>().text == "2");
			// A second wish for the same item is refused.
			Refused(new AddItemToAllianceWishListCommand(alliance.Id, TimeSkip));        // wished already
			PressItem(TimeSkip);
			// The second press withdraws the wish, leaving only the leader's.
			GameStart.RunUntil(() => inventory.ConsumableAllianceCatalogWishInventory[TimeSkip].Count == 1);
			// A withdrawal with no wish of the player's left is refused.
			Refused(new RemoveItemFromAllianceWishListCommand(alliance.Id, TimeSkip));   // no wish left
			Assert.Equal(new List<long> { leader.Id }, alliance.Wishes[TimeSkip]);

			// Promoted, the member buys from the catalog for 100 of the funds into the store.
			_player.AllianceRankWodId = World.AllianceRanks[3];
			AllianceHandlers.Notify(_server, alliance, new AllianceUpdateNotice { UpdatedMember = _server.World.ToMember(_player) }, leader);
			// Waits until the rank's rights let the player buy from the catalog, so the buy button
			// below is enabled.
			GameStart.RunUntil(() => alliances.AllianceRightsRankHandler.CanPurchaseFromCatalog());
			PressItem(TimeSkip);
			DefaultButtonWidget buy = GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.ConsumableUseInStoreWidget>().transform.Find("Buy").GetComponentInChildren<DefaultButtonWidget>();
			Assert.True(buy.GetComponent<UnityEngine.UI.Button>().interactable);
			// The catalog price is paid from alliance funds, not loyalty points.
			Assert.Equal("100", price(buy));
			GameStart.Press(buy);
			GameStart.RunUntil(() => inventory.GetConsumableCountById(TimeSkip, consumables.AllianceStoreId) == 1);
			// 250 − 100 = 150 funds, on the client and on the server alike.
			Assert.Equal(new object[] { 150.0, 150.0 }, new object[] { stats.AllianceFund.CurrentValue, alliance.Funds });

			// Two are asked for and the store holds one, so it is refused.
			Refused(new PurchaseItemFromAllianceStoreCommand(alliance.Id, TimeSkip, 2));       // the store holds one
			// Item 3003 is not in the alliance store.
			Refused(new PurchaseItemFromAllianceStoreCommand(alliance.Id, 3003, 1));           // not sold there
			alliance.Funds = 50;
			// Only 50 funds are held and the item costs 100.
			Refused(new PurchaseItemFromAllianceCatalogCommand(alliance.Id, TimeSkip, 1));     // 100 funds not held
			_server.World.RemoveMember(alliance, _player);
			// Removing and adding the player again resets the rank to the lowest.
			_server.World.AddMember(alliance, _player, World.LowestRank);
			// Funds are raised to 1000, so only the rank can be why the next purchase is refused.
			alliance.Funds = 1000;
			Refused(new PurchaseItemFromAllianceCatalogCommand(alliance.Id, TimeSkip, 1));     // a plain member may not
			_player.Stats[LoyaltyPoints] = 10;
			// 10 loyalty points against a price of 30.
			Refused(new PurchaseItemFromAllianceStoreCommand(alliance.Id, TimeSkip, 1));       // 30 points not held
			// Every refused purchase changed nothing: one item in the store from the catalog buy,
			// 1000 funds, and the player's one item from the first take.
			Assert.Equal(new object[] { 1L, 1000.0, 1L }, new object[] { alliance.Store[TimeSkip], alliance.Funds, _player.ConsumableCount(TimeSkip) });
		}

		/// <summary>Presses the shown item's action, as the player taps it on the consumables screen.</summary>
		private static ElroRia.Millenium.Consumables.Widgets.ConsumableEntry PressItem(int consumableId)
		{
			// Finds the initialized entry for the consumable id; it is null while the list is
			// still building.
			Func<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry> item = () => Array.Find(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry>(), e => e.IsInitialized && e.Model.ConsumableId == consumableId);
			GameStart.RunUntil(() => item() != null);
			// The entry's "Action" button is clicked through onClick; the entry is looked up again
			// afterwards, as the press may rebuild the list.
			item().transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			return item();
		}

		/// <summary>
		/// Waits until a widget of type T is shown and returns it. A test that never shows it fails
		/// in RunUntil instead of getting null.
		/// </summary>
		private static T ShownScreen<T>() where T : Widget
		{
			GameStart.RunUntil(() => GameStart.Shown<T>() != null);
			return GameStart.Shown<T>();
		}

		/// <summary>The player founds an alliance, another player joins, and the player presses the new member's row on the members screen.</summary>
		private PlayerState OpenTheManageDialogOfANewMember(out AllianceState alliance)
		{
			var alliances = Systems.Get<AllianceSystem>();
			// The player founds the alliance through the client's own event. The other member
			// joins on the server, so the client hears of it by notice.
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.AllianceId > 0);
			alliance = _server.World.FindAlliance(alliances.AllianceId);
			PlayerState member = OtherPlayer();
			AllianceHandlers.Join(_server, alliance, member);
			// Waits for the client to know the member, opens the members screen and returns that
			// member's row.
			AllianceMembersEntry row = OpenMembersScreenRow(alliance.Id, member.Id);
			// The row's button opens the manage dialog for that member, which the callers then
			// press on.
			GameStart.Press(row.GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => GameStart.Shown<AllianceMembersManageDialog>() != null);
			return member;
		}

		[Fact]
		public void LeaderKicksAMemberFromTheMembersScreen_ByItsManageDialogAndTheConfirmation()
		{
			var alliances = Systems.Get<AllianceSystem>();
			PlayerState member = OpenTheManageDialogOfANewMember(out AllianceState alliance);
			// In the manage dialog the negative button is the kick; it asks for confirmation
			// first.
			GameStart.Press(GameStart.Shown<AllianceMembersManageDialog>().GetComponentInChildren<DialogActionBar>().NegativeButton);
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs.AllianceKickPlayerDialog>() != null);
			// Confirming sends the kick command for that member.
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs.AllianceKickPlayerDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			// The kick's answer takes the member out of the game's list and the screen's rows.
			GameStart.RunUntil(() => !alliances.AllianceMemberHandler.GetAllianceMembers().ContainsKey(member.Id)
				&& UnityEngine.Object.FindObjectsOfType<AllianceMembersEntry>().Length == 1);
			Assert.Equal(new List<long> { _player.Id }, alliance.Members);
		}

		[Fact]
		public void LeaderOpensAMembersProfileFromTheMembersScreen_ByItsManageDialog()
		{
			PlayerState member = OpenTheManageDialogOfANewMember(out AllianceState alliance);
			// Its training of 10 riflemen has ended while it sent no request.
			member.UnitTasks.Add(new PlayerState.CombatTask { WodId = 101, Amount = 10, EndsAt = DateTime.UtcNow });
			// The affirmative button of the manage dialog opens the member's profile.
			GameStart.Press(GameStart.Shown<AllianceMembersManageDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			// The member's profile, with its alliance and its might as of now, the trained riflemen's.
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.PlayerProfile.PlayerProfileHeader>()?.Model.AllianceNameText == "Guard");
			Assert.Equal(member.Id, GameStart.Shown<ElroRia.Millenium.PlayerProfile.PlayerProfileScreen>().Model.PlayerId);
			// The profile counts the 10 ended units and expects might 30, so it does not wait for
			// the member to report the training.
			Assert.Equal(30, GameStart.Shown<ElroRia.Millenium.PlayerProfile.PlayerProfileHeader>().Model.MightValue);
			// Another player's profile has the Stats tab only (Boosts is the own profile's).
			Assert.Equal(new[] { "Stats" }, System.Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<ScreenTabButton>(), b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text));
			// Its "Alliance" button, enabled once the search by name finds the alliance, opens its profile.
			DefaultButtonWidget viewAlliance = GameStart.Shown<ElroRia.Millenium.PlayerProfile.PlayerProfileHeader>().GetComponentInLayoutSlot<DefaultButtonWidget>("ViewAlliance");
			// The button stays disabled until the alliance is found by its name; pressing it too
			// early would do nothing.
			GameStart.RunUntil(() => viewAlliance.Interactable);
			GameStart.Press(viewAlliance);
			Assert.Equal(alliance.Id, ShownScreen<ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen.AlliancePublicProfileScreen>().Model.AllianceId);
		}

		[Fact]
		public void ViewHeroOnAMembersProfile_ShowsThatPlayersHeroItsNameAndLevel()
		{
			PlayerState member = OpenTheManageDialogOfANewMember(out AllianceState alliance);
			member.HeroName = "Ada";
			// A stored hero level of 1 is shown as "2" on the hero screen, as the assertion below
			// expects.
			member.HeroLevel = 1;
			GameStart.Press(GameStart.Shown<AllianceMembersManageDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			ElroRia.Millenium.PlayerProfile.PlayerProfileHeader header = null;
			GameStart.RunUntil(() => (header = GameStart.Shown<ElroRia.Millenium.PlayerProfile.PlayerProfileHeader>())?.Model.HeroName == "Ada");
			// Its alliance, hero and mail buttons read what they open.
			Assert.Equal(new[] { "Alliance", "Hero", "Mail" }, Array.ConvertAll(new[] { "ViewAlliance", "ViewHero", "SendMail" }, slot => header.GetComponentInLayoutSlot<DefaultButtonWidget>(slot).GetComponentInChildren<TMPro.TMP_Text>()?.text));
			GameStart.Press(header.GetComponentInLayoutSlot<DefaultButtonWidget>("ViewHero"));
			ElroRia.Millenium.Hero.UI.Screens.OtherPlayerHeroProfileScreen screen = null;
			GameStart.RunUntil(() => (screen = GameStart.Shown<ElroRia.Millenium.Hero.UI.Screens.OtherPlayerHeroProfileScreen>()) != null && screen.IsInitialized);
			var hero = screen.GetComponentInChildren<ElroRia.Millenium.Hero.UI.Widgets.HeroProfileWidget>();
			// Reads the styled text under the named layout slot of a widget.
			Func<Widget, string, string> text = (w, slot) => w.GetComponentInLayoutSlot<Widget>(slot).GetComponentInChildren<StyledTextMeshProUgui>().Text;
			Assert.Equal(new[] { "Ada", "2", member.Name + "'s hero" }, new[] { text(hero, "HeroName"), text(hero, "Level"), text(screen, "Information") });
		}

		[Fact]
		public void LeaderGivesAMemberANewRankOnTheRankChangeScreen_OpenedFromTheMembersScreen()
		{
			var alliances = Systems.Get<AllianceSystem>();
			PlayerState member = OpenTheManageDialogOfANewMember(out AllianceState alliance);
			// The secondary button of the manage dialog opens the rank change screen.
			GameStart.Press(GameStart.Shown<AllianceMembersManageDialog>().GetComponentInChildren<DialogActionBar>().SecondaryButton);

			Func<MoonshotsShared.UI.Widgets.CheckBox.CheckBoxWidget[]> ranks = () => UnityEngine.Object.FindObjectsOfType<MoonshotsShared.UI.Widgets.CheckBox.CheckBoxWidget>();
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Scripts.Alliance.Widgets.RankChangeScreen.RankChangeScreen>() != null);
			// The ranks below the leader's are offered, the member's own checked.
			Assert.Equal(new[] { "alliance_rank_4", "alliance_rank_3", "alliance_rank_2", "alliance_rank_1" }, Array.ConvertAll(ranks(), r => r.Model.LabelText.name));
			GameStart.Press(Array.Find(ranks(), r => r.Model.LabelText.name == "alliance_rank_3").GetComponentInChildren<ExpandingButton>());
			var screen = GameStart.Shown<ElroRia.Millenium.Scripts.Alliance.Widgets.RankChangeScreen.RankChangeScreen>();
			// FindLast takes the last slot named "DescriptionLabel", which holds the text for the
			// newly picked rank.
			Assert.Equal(member.Name + " rises to rank 3.", Array.FindLast(screen.GetComponentsInChildren<Slot>(), slot => slot.name == "DescriptionLabel").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			GameStart.Press(Array.Find(screen.GetComponentsInChildren<Slot>(), slot => slot.name == "ApplyButton").GetComponentInChildren<DefaultButtonWidget>());
			// The new rank reaches the client's member list and the server's member record (rank 3
			// = "alliance_rank_3").
			GameStart.RunUntil(() => alliances.AllianceMemberHandler.GetAllianceMemeberById(member.Id).RankWodId == 3);
			Assert.Equal(3, member.AllianceRankWodId);
		}

		[Fact]
		public void TheRankChangeScreensHeader_ShowsTheMembersPortraitAsTheManageDialogDoes_AndItsMight()
		{
			PlayerState member = OpenTheManageDialogOfANewMember(out _);
			// The dialog's sprite id is taken before it closes, so the header can be checked
			// against the same portrait.
			string portrait = GameStart.Shown<AllianceMembersManageDialog>().Model.SpriteId;
			GameStart.Press(GameStart.Shown<AllianceMembersManageDialog>().GetComponentInChildren<DialogActionBar>().SecondaryButton);
			ElroRia.Millenium.Scripts.Alliance.Widgets.RankChangeScreen.RankChangeHeader header = null;
			GameStart.RunUntil(() => (header = GameStart.Shown<ElroRia.Millenium.Scripts.Alliance.Widgets.RankChangeScreen.RankChangeHeader>())?.IsInitialized == true);
			Assert.Equal(portrait, header.GetComponentInLayoutSlot<ImageWidget>("PlayerIcon").Model.SpriteId);
			// And the member's might, as the members list has it.
			Assert.Equal(Systems.Get<LocalizationSystem>().Number(Systems.Get<AllianceSystem>().AllianceMemberHandler.GetAllianceMemeberById(member.Id).Might, 0), header.transform.Find("PlayerMight").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
		}

		[Fact]
		public void LeaderDisbandsTheAllianceByItsConfirmationDialog_AndItsMembersAreFree()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.AllianceId > 0);
			// The founding shows a dialog; it is dismissed first so the disband dialog below is
			// the one that is found.
			GameStart.Press(ShownScreen<DialogWithDynamicLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);   // the created dialog
			AllianceState alliance = _server.World.FindAlliance(alliances.AllianceId);
			PlayerState member = OtherPlayer();
			// A second member, so disbanding ends an alliance that still has others in it.
			AllianceHandlers.Join(_server, alliance, member);

			// The manage category's confirmation dialog sends the disbanding.
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.DisbandAlliance);
			// Confirming the disband sends the command.
			GameStart.Press(ShownScreen<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => alliances.PlayerAlliance == null);
			// The alliance is gone from the World, and its other member is left without one.
			Assert.Null(_server.World.FindAlliance(alliance.Id));
			Assert.Equal(0, member.AllianceId);
		}

		[Fact]
		public void LeaderBlocksAPlayerFoundOnTheBlockedListScreen_AndUnblocksHimFromItsList()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.AllianceId > 0);
			// A registered player the leader will look for by name.
			PlayerState pest = OtherPlayer();
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.ManageBlockedList);
			GameStart.RunUntil(() => GameStart.Shown<BlockingPlayersTab>() != null);
			// The search fills the "Searched" list on the blocking players tab.
			Search(GameStart.Shown<BlockingPlayersTab>(), pest.Name);

			// The Searched row's affirmative button blocks the player.
			GameStart.Press(Button("Searched", pest.Id, "AffirmativeButton"));
			// A block moves the player's row from "Searched" to "Blocked".
			GameStart.RunUntil(() => RecruitRow("Blocked", pest.Id) != null && RecruitRow("Searched", pest.Id) == null);
			Assert.Equal(new List<long> { pest.Id }, _server.World.FindAlliance(alliances.AllianceId).BlockedPlayers);
			// The same button on a Blocked row unblocks, and the row goes back to Searched.
			GameStart.Press(Button("Blocked", pest.Id, "AffirmativeButton"));
			GameStart.RunUntil(() => RecruitRow("Blocked", pest.Id) == null && RecruitRow("Searched", pest.Id) != null);
			Assert.Empty(_server.World.FindAlliance(alliances.AllianceId).BlockedPlayers);

			// The Alliances tab: another alliance found by its name is blocked, listed as blocked, and unblocked;
			// its symbol on either list opens its public profile, whose back leads to the list again.
			AllianceState wolves = _server.World.CreateAlliance(OtherPlayer(), "Wolves", "WLF", "We hunt at night", 7001, 1);
			// Opens the Wolves' public profile from the symbol on the named list. It checks the
			// name, id and description, then presses back and waits until the blocking alliances
			// tab shows again.
			Action<string> viewWolves = list =>
			{
				GameStart.RunUntil(() => RecruitRow(list, wolves.Id)?.transform.Find("PlayerIcon").GetComponentInChildren<ExpandingButton>() != null);
				GameStart.Press(RecruitRow(list, wolves.Id).transform.Find("PlayerIcon").GetComponentInChildren<ExpandingButton>());
				var profile = ShownScreen<ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen.AlliancePublicProfileScreen>();
				GameStart.RunUntil(() => profile.GetComponentInChildren<AllianceScreenHeader>()?.transform.Find("Name").GetComponentInChildren<TMPro.TextMeshProUGUI>()?.text == "[WLF] Wolves");
				Assert.Equal(wolves.Id, profile.Model.AllianceId);
				Assert.Equal("We hunt at night", profile.GetComponentInChildren<ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen.AlliancePublicProfileDescription>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
				GameStart.Press(profile.GetComponentInChildren<ScreenTitleBarBase>().GetComponentInChildren<ExpandingButton>());
				GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen.AlliancePublicProfileScreen>() == null && GameStart.Shown<BlockingAlliancesTab>() != null);
			};
			// The second tab button is the Alliances tab of the blocked-list screen.
			GameStart.Press(GameStart.Shown<ManageBlockedListScreen>().GetComponentsInChildren<ScreenTabButton>()[1].GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => GameStart.Shown<BlockingAlliancesTab>() != null);
			Search(GameStart.Shown<BlockingAlliancesTab>(), "Wolves");
			viewWolves("Searched");
			GameStart.Press(Button("Searched", wolves.Id, "AffirmativeButton"));
			GameStart.RunUntil(() => RecruitRow("Blocked", wolves.Id) != null && RecruitRow("Searched", wolves.Id) == null);
			// Blocking another alliance is stored on the player's own alliance.
			Assert.Equal(new List<long> { wolves.Id }, _server.World.FindAlliance(alliances.AllianceId).BlockedAlliances);
			viewWolves("Blocked");

			// After the next login only the blocked list knows the alliance; its symbol there opens the full profile still.
			GameStart.StartAndLogIn(_server, _save);
			alliances = Systems.Get<AllianceSystem>();
			GameStart.RunUntil(() => alliances.PlayerAlliance?.AllianceName == "Guard");
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.ManageBlockedList);
			GameStart.RunUntil(() => GameStart.Shown<BlockingPlayersTab>() != null);
			GameStart.Press(GameStart.Shown<ManageBlockedListScreen>().GetComponentsInChildren<ScreenTabButton>()[1].GetComponentInChildren<ExpandingButton>());
			viewWolves("Blocked");
			// Searched again so that, once unblocked, the Wolves have a Searched row to return to.
			Search(GameStart.Shown<BlockingAlliancesTab>(), "Wolves");
			GameStart.Press(Button("Blocked", wolves.Id, "AffirmativeButton"));
			GameStart.RunUntil(() => RecruitRow("Blocked", wolves.Id) == null && RecruitRow("Searched", wolves.Id) != null);
			Assert.Empty(_server.World.FindAlliance(alliances.AllianceId).BlockedAlliances);
		}

		[Fact]
		public void LeaderInvitesAPlayerFoundOnTheRecruitmentScreen_AndDecidesApplicationsOnItsApplicationsTab()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.AllianceId > 0);
			AllianceState alliance = _server.World.FindAlliance(alliances.AllianceId);
			PlayerState invited = OtherPlayer();
			PlayerState accepted = OtherPlayer();
			PlayerState declined = OtherPlayer();
			// The declined player's application is on the server before the leader opens the
			// screen.
			alliance.Applicants.Add(declined.Id);
			// One applies on its device while the leader plays (the other before): the invite screen's applications tab counts him in its badge.
			alliance.Recruitment = OpenRecruitmentOption.Closed;
			// The device is closed after the application reaches the leader's client; the recruit
			// count of 1 shows the leader was told.
			using (var acceptedDevice = GameStart.LogInOnAnotherDevice(_server, accepted))
			{
				new JoinAllianceCommand(alliance.Id).GetBinaryCommand().WriteTo(acceptedDevice.GetStream());
				GameStart.RunUntil(() => alliances.AllianceRecruitmentHandler.GetAppliedRecruitsCount() == 1);
			}
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.SendViewInvites);
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen.Tabs.SendInvitesTab>() != null);
			var screen = GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen.SendViewAllianceInviteScreen>();
			// The second tab button is the applications tab; its badge counts the one application
			// made during play.
			GameStart.RunUntil(() => screen.GetComponentsInChildren<ScreenTabButton>()[1].GetComponentInChildren<BadgeWidget>() != null);
			Assert.Equal("1", screen.GetComponentsInChildren<ScreenTabButton>()[1].GetComponentInChildren<BadgeWidget>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			// The search fills the "Players" list where the invite row appears.
			Search(GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen.Tabs.SendInvitesTab>(), invited.Name);

			// The invite button turns into the disabled "invited" one.
			DefaultButtonWidget invite = Button("Players", invited.Id, "AffirmativeButton");
			GameStart.Press(invite);
			GameStart.RunUntil(() => !invite.GetComponent<UnityEngine.UI.Button>().interactable);
			// The server records the invitation for that player.
			Assert.Equal(new List<long> { invited.Id }, alliance.Invited);

			// Switching to the applications tab lists both applicants, the one before and the one
			// during play.
			GameStart.Press(screen.GetComponentsInChildren<ScreenTabButton>()[1].GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => RecruitRow("Applications", accepted.Id) != null && RecruitRow("Applications", declined.Id) != null);
			// The affirmative button accepts the application and the negative one declines the
			// other.
			GameStart.Press(Button("Applications", accepted.Id, "AffirmativeButton"));
			GameStart.Press(Button("Applications", declined.Id, "NegativeButton"));
			GameStart.RunUntil(() => RecruitRow("Applications", accepted.Id) == null && RecruitRow("Applications", declined.Id) == null);
			// The accepted player is in the alliance, the declined one has no alliance id.
			Assert.Equal(new object[] { alliance.Id, 0L }, new object[] { accepted.AllianceId, declined.AllianceId });
			// Both decisions cleared the applicants list.
			Assert.Empty(alliance.Applicants);

			// A player applies on its device while the tab is open: the officers are told, the row shows at once.
			PlayerState applicant = OtherPlayer();
			using var device = GameStart.LogInOnAnotherDevice(_server, applicant);
			// An application from another device while the tab is open shows a new row without
			// reopening the screen.
			new JoinAllianceCommand(alliance.Id).GetBinaryCommand().WriteTo(device.GetStream());
			GameStart.RunUntil(() => RecruitRow("Applications", applicant.Id) != null);
		}

		/// <summary>Types the name into the tab's search field and presses its search button.</summary>
		private static void Search(Widget tab, string name)
		{
			// Waits for the search field to be initialized before typing, then presses its button.
			var search = tab.GetComponentInChildren<SearchInputField>();
			GameStart.RunUntil(() => search.IsInitialized);
			search.GetComponentInChildren<InputFieldWidget>().InputText = name;
			GameStart.Press(search.GetComponentInChildren<DefaultButtonWidget>());
		}

		/// <summary>The shown recruit row of the player in the list of the named slot, else null.</summary>
		private static ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen.AllianceRecruitEntry RecruitRow(string list, long playerId)
		{
			// The slot name tells the lists apart: the same row type is used in "Searched",
			// "Blocked", "Players" and "Applications", and one id can be in two of them.
			return Array.Find(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen.AllianceRecruitEntry>(),
				e => e.IsInitialized && e.Model.MemberId == playerId && e.GetComponentInParent<Slot>().name == list);
		}

		/// <summary>The button in the named slot of the player's row, once the row shows.</summary>
		private static DefaultButtonWidget Button(string list, long playerId, string slot)
		{
			// Waits until the row shows with a button in that slot, then returns it. It never
			// returns null, since the wait fails first.
			GameStart.RunUntil(() => RecruitRow(list, playerId)?.transform.Find(slot).GetComponentInChildren<DefaultButtonWidget>() != null);
			return RecruitRow(list, playerId).transform.Find(slot).GetComponentInChildren<DefaultButtonWidget>();
		}

		[Fact]
		public void LeaderClosesRecruitmentOnItsScreen_WritesTheHeadlineOnTheAllianceScreen_AndTheDescriptionOnItsScreen()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "Old words", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.PlayerAlliance != null);
			// The founding dialog is dismissed so the HUD and alliance screen can be pressed.
			GameStart.Press(ShownScreen<DialogWithDynamicLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);   // the created dialog
			long id = alliances.AllianceId;
			// The HUD footer's alliance button opens the alliance's own screen: its header shows the
			// alliance; the leader writes the headline in the header's field.
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>() != null);
			// The footer's "Alliance" button opens the alliance's own screen when the player is a
			// member.
			GameStart.Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>().transform.Find("Alliance").GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			var header = ShownScreen<AllianceScreen>().GetComponentInChildren<AllianceScreenHeader>();
			Func<string, string> text = slot => header.transform.Find(slot).GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
			// The header shows "[tag] name", the leader's name and the member count.
			Assert.Equal(new[] { "[GRD] Guard", _player.Name, "1" }, new[] { text("Name"), text("Leader"), text("Members") });
			var headline = header.transform.Find("Headline").GetComponentInChildren<InputFieldWidget>();
			// With no headline the field shows the prompt text.
			Assert.Equal("Tap to write the alliance headline", headline.InputText);
			headline.InputText = "Recruiting";
			// onEndEdit is invoked by hand with the new text, the event that sends the headline.
			headline.GetComponent<UnityEngine.UI.InputField>().onEndEdit.Invoke("Recruiting");
			GameStart.RunUntil(() => alliances.PlayerAlliance.AllianceHeadline == "Recruiting");
			// Its entries are the categories the rank allows; the help entry opens the help screen.
			var entries = ShownScreen<AllianceScreen>().GetComponentsInChildren<ElroRia.Millenium.UI.Widgets.Buttons.EntryButtonWidget>();
			// For the leader the entries are these six, in this order; entry 0 is Help.
			Assert.Equal(new[] { "Help", "Store", "Members", "Manage", "Leave the alliance", "Statistics" }, Array.ConvertAll(entries, e => e.transform.Find("Title").GetComponentInChildren<TMPro.TextMeshProUGUI>().text));
			GameStart.Press(entries[0].transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>());
			ShownScreen<ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen.AllianceHelpScreen>();
			// Two closes: the help screen, then the alliance screen.
			EventsManager.SendEvent<CloseActiveScreen>(null);
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen.AllianceHelpScreen>() == null);
			EventsManager.SendEvent<CloseActiveScreen>(null);
			// The open-recruitment screen from the manage list: open at first; its check box closes recruitment.
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.OpenRecruitment);
			var recruitment = ShownScreen<ElroRia.Millenium.Scripts.Alliance.Widgets.OpenRecruitementScreen.OpenRecruitementScreen>();
			Func<string> info = () => recruitment.transform.Find("Information").GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
			Assert.Equal("Any player may join the alliance.", info());
			// The check box toggles recruitment from open to closed; the information text changes
			// with it.
			GameStart.Press(recruitment.GetComponentInChildren<MoonshotsShared.UI.Widgets.CheckBox.CheckBoxWidget>().GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => alliances.PlayerAlliance.AllianceOpenRecruitment == OpenRecruitmentOption.Closed);
			Assert.Equal("Players apply to join the alliance.", info());
			EventsManager.SendEvent<CloseActiveScreen>(null);

			// The description on its screen: typed, saved by its button; the saved dialog closes the screen.
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.AllianceDescription);
			var screen = ShownScreen<ElroRia.Millenium.Alliance.Widgets.ChangeAllianceDescriptionScreen.ChangeAllianceDescriptionScreen>();
			var input = screen.GetComponentInChildren<InputFieldWidget>();
			input.InputText = "We ride at dawn";
			// The text is set, then onEndEdit is invoked; the Save button is enabled only after
			// that.
			input.GetComponent<UnityEngine.UI.InputField>().onEndEdit.Invoke("We ride at dawn");
			DefaultButtonWidget save = Array.Find(screen.GetComponentsInChildren<Slot>(), slot => slot.name == "Save").GetComponentInChildren<DefaultButtonWidget>();
			Assert.True(save.GetComponent<UnityEngine.UI.Button>().interactable);
			GameStart.Press(save);
			GameStart.RunUntil(() => alliances.PlayerAlliance.AllianceDescription == "We ride at dawn");
			// The saved dialog's OK closes the description screen.
			GameStart.Press(ShownScreen<DialogWithDynamicLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ChangeAllianceDescriptionScreen.ChangeAllianceDescriptionScreen>() == null);
			AllianceState alliance = _server.World.FindAlliance(id);
			// All three changes are on the server: closed recruitment, the headline and the
			// description.
			Assert.Equal(new object[] { OpenRecruitmentOption.Closed, "Recruiting", "We ride at dawn" }, new object[] { alliance.Recruitment, alliance.Headline, alliance.Description });
		}

		[Fact]
		public void LeaderEmptiesTheDescriptionOnItsScreen_WhichShowsItEmptyAfterTheNextLogin()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "Old words", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.PlayerAlliance != null);
			GameStart.Press(ShownScreen<DialogWithDynamicLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			// The founded dialog's OK opens the alliance screen; it is waited for before the
			// description screen is opened.
			ShownScreen<AllianceScreen>();   // the created dialog's OK opens it
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.AllianceDescription);
			var screen = ShownScreen<ElroRia.Millenium.Alliance.Widgets.ChangeAllianceDescriptionScreen.ChangeAllianceDescriptionScreen>();
			var input = screen.GetComponentInChildren<InputFieldWidget>();
			input.InputText = "";
			// An empty text is committed, not skipped, so the description is cleared.
			input.GetComponent<UnityEngine.UI.InputField>().onEndEdit.Invoke("");
			GameStart.Press(Array.Find(screen.GetComponentsInChildren<Slot>(), slot => slot.name == "Save").GetComponentInChildren<DefaultButtonWidget>());
			// The empty description reaches the client before the new login.
			GameStart.RunUntil(() => alliances.PlayerAlliance.AllianceDescription == "");

			// The next login brings the empty description; its screen shows it, to be written again.
			GameStart.StartAndLogIn(_server, _save);
			alliances = Systems.Get<AllianceSystem>();
			GameStart.RunUntil(() => alliances.PlayerAlliance?.AllianceName == "Guard");
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.AllianceDescription);
			screen = ShownScreen<ElroRia.Millenium.Alliance.Widgets.ChangeAllianceDescriptionScreen.ChangeAllianceDescriptionScreen>();
			Assert.Equal("", alliances.PlayerAlliance.AllianceDescription);
			// The field is empty, not showing the old "Old words".
			Assert.Equal("", screen.GetComponentInChildren<InputFieldWidget>().InputText);
		}

		[Fact]
		public void AnEnemyRallyOnAMember_ShowsOnTheAllianceScreensMarchBanner()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.AllianceId > 0);
			PlayerState member = OtherPlayer(), enemy = OtherPlayer();
			// The member joins on the server so the rally below targets the player's alliance.
			AllianceHandlers.Join(_server, _server.World.FindAlliance(alliances.AllianceId), member);
			// A rally of 5 units of type 101 against the member's base, begun on the server.
			_server.World.BeginRally(enemy, _server.World.BaseOf(member), new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> { new Com.Elroria.Millennium.Protobuf.Commons.Quantity { WodId = 101, Amount = 5 } });

			// The GoTo event opens the alliance screen, whose march banner lists the rally.
			EventsManager.SendEvent(new ElroRia.Millenium.UI.GoTo.Events.GoToEvent().Set(ElroRia.Millenium.UI.GoTo.GoToType.GoToAllianceScreen));
			var screen = ShownScreen<AllianceScreen>();
			GameStart.RunUntil(() => screen.GetComponentInChildren<AllianceMarchEntry>()?.IsInitialized == true);
			Func<string, string> text = slot => screen.GetComponentInChildren<AllianceMarchEntry>().transform.Find(slot).GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
			// Contains is used because the Owner and Target texts may carry more than the bare
			// name.
			Assert.Contains(enemy.Name, text("Owner"));
			Assert.Contains(member.Name, text("Target"));
		}

		[Fact]
		public void AnIncomingAttacksReplysAttacker_IsKnownTheFirstTimeItsMarchIsHandled()
		{
			PlayerState member = OtherPlayer(), enemy = OtherPlayer();
			var target = _server.World.BaseOf(member);
			// The attack on the member's base is sent on the server; its March message is fed to
			// the client below.
			World.ServerMarch attack = _server.World.SendMarch(enemy, Com.Elroria.Millennium.Protobuf.Marches.MarchType.Attack, target.Position, target.Id, new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> { new Com.Elroria.Millennium.Protobuf.Commons.Quantity { WodId = 101, Amount = 5 } });
			// What a march's listeners find of its attacker, each time the march is handled.
			var attackers = new List<string>();
			// Each time marches are updated, records the name the tracker gives for the attacker,
			// or null if it does not have the player yet.
			Action<MarchesUpdatedEvent> listener = e => attackers.Add(Systems.Get<TrackerSystem>().Get<Com.Elroria.Millennium.Protobuf.Player.Player>(enemy.Id)?.Name);
			EventsManager.AddListener(listener);
			try
			{
				// The response is built by hand and handed to the command, so the client processes
				// it with no network round trip.
				new GetAllianceIncomingAttacksCommand().ProcessResponse(new Com.Elroria.Millennium.Protobuf.Alliance.Rallies.GetAllianceIncomingAttacksResponse
				{
					Marches = new List<Com.Elroria.Millennium.Protobuf.Marches.March> { attack.March },
					Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player> { new Com.Elroria.Millennium.Protobuf.Player.Player { Id = enemy.Id, Name = enemy.Name } },
					Alliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>(),
					AllyMemberBaseCapacities = new List<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity>()
				});
			}
			finally
			{
				// Removed in finally so the listener does not outlive the test even if
				// ProcessResponse throws.
				EventsManager.RemoveListener(listener);
			}
			// The first handling already finds the attacker, so the players in the response are
			// tracked before the march update is raised.
			Assert.Equal(enemy.Name, attackers[0]);
		}

		[Fact]
		public void PlayerFindsAlliancesOnTheJoinTab_AppliesToTheClosedOne_AndJoinsTheOpenOne()
		{
			var alliances = Systems.Get<AllianceSystem>();
			var screens = UnityEngine.Object.FindObjectOfType<ScreenManager>();
			AllianceState wolves = _server.World.CreateAlliance(OtherPlayer(), "Iron Wolves", "IWO", "", 7001, 1);
			// One closed and one open alliance, so the same tab shows both an application and a
			// direct join.
			wolves.Recruitment = OpenRecruitmentOption.Closed;
			AllianceState dogs = _server.World.CreateAlliance(OtherPlayer(), "Sea Dogs", "SEA", "", 7001, 1);
			// The HUD's alliance button: the incentive to join first, its rewards, then the create screen on its join tab.
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>().transform.Find("Alliance").GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => GameStart.Shown<IncentivizedAllianceScreen>()?.IsInitialized == true);
			GameStart.Press(GameStart.Shown<IncentivizedAllianceScreen>().transform.Find("Negative").GetComponentInChildren<DefaultButtonWidget>());
			// Looks for the rewards screen through its reward entry and returns null until that
			// entry is shown.
			Func<IncentivizedAllianceRewardScreen> rewards = () => GameStart.Shown<OneTimeRewardEntry>()?.GetComponentInParent<IncentivizedAllianceRewardScreen>();
			GameStart.RunUntil(() => rewards() != null);
			// Affirmative on the rewards screen opens the create screen on its join tab.
			GameStart.Press(rewards().transform.Find("Affirmative").GetComponentInChildren<DefaultButtonWidget>());
			Func<ElroRia.Millenium.Alliance.Widgets.JoinAlliance.JoinAllianceEntry[]> rows = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Alliance.Widgets.JoinAlliance.JoinAllianceEntry>(), e => e.IsInitialized);
			// The Decide button of the row for an alliance id, or null while no such row is shown.
			Func<long, DefaultButtonWidget> decide = id => Array.Find(rows(), e => e.Model.AllianceCandidate.AllianceId == id)?.transform.Find("Decide").GetComponentInChildren<DefaultButtonWidget>();

			// "wol" matches "Iron Wolves" only, so the search matches part of a name and ignores
			// case.
			Search(ShownScreen<ElroRia.Millenium.Alliance.Widgets.JoinAllianceTab>(), "wol");
			// The search's answer replaces the tab's first list (both alliances).
			GameStart.RunUntil(() => decide(wolves.Id) != null && rows().Length == 1);
			GameStart.Press(decide(wolves.Id));
			GameStart.RunUntil(() => alliances.AllianceRecruitmentHandler.AllianceSentApplicationsList.Exists(a => a.AllianceId == wolves.Id));
			// The application is on the server, but the player is still in no alliance.
			Assert.Equal(new object[] { true, 0L }, new object[] { wolves.Applicants.Contains(_player.Id), alliances.AllianceId });
			GameStart.RunUntil(() => decide(wolves.Id)?.GetComponentInChildren<TMPro.TextMeshProUGUI>().text == "Withdraw");   // the row tells of the application
			// The button reads "Withdraw" and is not interactable.
			Assert.False(decide(wolves.Id).Interactable);

			// The open one from its public profile (the row's View button, the header's Join).
			Search(GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.JoinAllianceTab>(), "sea");
			GameStart.RunUntil(() => decide(dogs.Id) != null);
			GameStart.Press(Array.Find(rows(), e => e.Model.AllianceCandidate.AllianceId == dogs.Id).transform.Find("View").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen.AlliancePublicProfileScreen>()?.IsInitialized == true);
			// The header's Action on an open alliance's profile joins it directly; the create
			// screen then closes.
			GameStart.Press(GameStart.Shown<AllianceScreenHeader>().transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => alliances.AllianceId == dogs.Id && !screens.IsScreenActive("CreateAllianceScreen"));
			Assert.Contains(_player.Id, dogs.Members);
			// A join to the first alliance grants the alliance join reward on the server.
			Assert.Contains(QuestRules.AllianceJoinRewardWodId, _player.GrantedOneTimeRewards);   // the first alliance's reward
		}

		[Fact]
		public void PlayerJoinsAnAlliance_ToldByItsDialogWhichLeadsToTheAllianceScreen_AndIsToldOnceItLeft()
		{
			// Joined before the chat's first login (its helper held back from the game's login on): the chat enters the
			// alliance's channel once logged in.
			ElroRia.Millenium.Chat.ChatSystemHelper chatLogin = null;
			// Disables the chat helper as soon as login succeeds and keeps it, so the chat does
			// not log in until the join is done.
			Action<LoginSuccessEvent> hold = e => (chatLogin = UnityEngine.Object.FindObjectOfType<ElroRia.Millenium.Chat.ChatSystemHelper>()).enabled = false;
			EventsManager.AddListener(hold);
			GameStart.StartAndLogIn(_server, _save);
			// The listener is removed at once, so later logins keep the chat helper enabled.
			EventsManager.RemoveListener(hold);
			var alliances = Systems.Get<AllianceSystem>();
			var screens = UnityEngine.Object.FindObjectOfType<ScreenManager>();
			AllianceState dogs = _server.World.CreateAlliance(OtherPlayer(), "Sea Dogs", "SEA", "", 7001, 1);
			// Joining through the client's event shows the "Alliance joined" dialog that Told
			// waits for.
			EventsManager.SendEvent(new JoinAllianceEvent().Set(dogs.Id));
			GameStart.Press(Told("Alliance joined", "You are now a member of the alliance.").GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			// The dialog's OK leads to the alliance screen.
			GameStart.RunUntil(() => screens.IsScreenActive("AllianceScreen"));
			// The helper is enabled again. The chat then logs in and must enter the "alliance_" +
			// id channel; the wait gets the longer limit of 20.
			chatLogin.enabled = true;
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Chat.ChatSystem>().GetActiveChannels().Contains("alliance_" + dogs.Id), 20);
			// The chat's Alliance tab (the HUD's chat button, then its tab) shows the line the member writes there.
			ElroRia.Millenium.Chat.Widgets.AllianceChatTab tab = null;
			// Counts the message rows in the alliance chat tab.
			Func<int> rows = () => tab.GetComponentsInChildren<ElroRia.Millenium.Chat.Widgets.ChatEntryMessage>().Length;
			// Opens the chat from the footer's swipe button, waits for its two tabs and switches
			// to the second, the Alliance tab.
			Action openAllianceTab = () =>
			{
				GameStart.Press(GameStart.Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>().GetComponentInChildren<ChatSwipeButton>());
				GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Chat.Widgets.ChatScreen>()?.GetComponentsInChildren<ScreenTabButton>().Length == 2);
				GameStart.Press(GameStart.Shown<ElroRia.Millenium.Chat.Widgets.ChatScreen>().GetComponentsInChildren<ScreenTabButton>()[1].GetComponentInChildren<ExpandingButton>());
				GameStart.RunUntil(() => (tab = GameStart.Shown<ElroRia.Millenium.Chat.Widgets.AllianceChatTab>())?.GetComponent<Canvas>().enabled == true);
			};
			// The first alliance's reward dialog, taken.
			GameStart.RunUntil(() => GameStart.Shown<OneTimeRewardDialog>() != null);
			GameStart.Press(GameStart.Shown<OneTimeRewardDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			openAllianceTab();
			tab.GetComponentInChildren<InputFieldWidget>().InputText = "Ahoy";
			// The member's "Ahoy" becomes the tab's one row.
			GameStart.Press(tab.GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => rows() == 1);
			// Escape closes the chat, and the tab is no longer initialized.
			Input.PressKey(KeyCode.Escape);
			GameStart.RunUntil(() => !tab.IsInitialized);

			// Leaving is asked for through the alliance screen's category action, which shows a
			// confirmation first.
			alliances.AllianceManageHandler.PerformActionByAllianceScreenCategoryType(AllianceScreenCategoryType.LeaveAlliance);
			GameStart.Press(Told("Leave the alliance?").GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			Told("Alliance left", "You are no longer in the alliance.");
			Assert.Null(alliances.PlayerAlliance);
			// With no alliance, the chat's Alliance tab holds none of the old alliance's rows.
			openAllianceTab();
			// Waits one second of wall-clock time so any late rows of the old alliance would have
			// arrived before the count is checked at 0.
			DateTime later = DateTime.Now.AddSeconds(1);
			GameStart.RunUntil(() => DateTime.Now > later);
			Assert.Equal(0, rows());
		}

		[Fact]
		public void OfficerDecidesApplicationsToItsAlliance()
		{
			World world = _server.World;
			// The player leads an alliance made straight on the World with language 1 and
			// symbol-related value 1, so the decisions are sent as commands.
			AllianceState alliance = world.CreateAlliance(_player, "Guard", "GRD", "", 1, 1);
			PlayerState accepted = OtherPlayer();
			PlayerState declined = OtherPlayer();
			alliance.Applicants.Add(accepted.Id);
			alliance.Applicants.Add(declined.Id);

			Send(new DecideAllianceCandidateApplicationCommand(alliance.Id, accepted.Id, AllianceApplicationDecision.Accept));
			// The last decision event carries the accepted player as the new member.
			Assert.Equal(accepted.Id, Event<ServerDecidedAllianceCandidateApplicationEvent>().NewAllianceMember.Player.Id);
			Assert.Equal(alliance.Id, accepted.AllianceId);

			Send(new DecideAllianceCandidateApplicationCommand(alliance.Id, declined.Id, AllianceApplicationDecision.Decline));
			// A declined decision lists the rejected id and gives the player no alliance.
			Assert.Equal(new List<long> { declined.Id }, Event<ServerDecidedAllianceCandidateApplicationEvent>().RejectedPlayerIds);
			Assert.Empty(alliance.Applicants);
			Assert.Equal(0, declined.AllianceId);
		}

		[Fact]
		public void OfficerBuysANewSymbolAndInvitesAPlayerWhoJoinsTheClosedAlliance()
		{
			World world = _server.World;
			// Loads the consumables from the data folder, so the symbol item has a price the
			// server can charge.
			world.LoadConsumables(Path.Combine(Start.Program.FindData(), "Resources"));
			AllianceState alliance = world.CreateAlliance(_player, "Guard", "GRD", "", 1, 1);
			alliance.Recruitment = OpenRecruitmentOption.Closed;
			// 250 of stat 1, the currency used to pay for the symbol item.
			_player.Stats[1] = 250;

			// With no symbol item held and true passed, the change goes through: symbol 9, and 250
			// − 200 = 50 left.
			Send(new ChangeAllianceSymbolCommand(alliance.Id, SymbolChange, 9, true));
			Assert.Equal(9, Event<ServerAllianceUpdatedEvent>().UpdatedAlliance.AllianceSymbolWodId);
			Assert.Equal(50.0, _player.StatValue(1));
			// A second change needs 200 again and only 50 is held.
			Refused(new ChangeAllianceSymbolCommand(alliance.Id, SymbolChange, 10, true));   // 200 not held
			// With false passed the item must already be held, and none is.
			Refused(new ChangeAllianceSymbolCommand(alliance.Id, SymbolChange, 10, false));  // none held
			// Both refusals left symbol 9 in place.
			Assert.Equal(9, alliance.SymbolWodId);

			PlayerState invited = OtherPlayer();
			Send(new SendAllianceInviteCommand(new List<AllianceInvitation> { new AllianceInvitation { AllianceId = alliance.Id, PlayerId = invited.Id } }));
			Assert.Contains(invited.Id, alliance.Invited);
			// Blocking an invited player withdraws the invitation and adds the player to the
			// blocked list.
			Send(new BlockUnblockPlayersCommand(alliance.Id, new List<BlockUnblockPlayerParameters> { new BlockUnblockPlayerParameters { TargetPlayerId = invited.Id } }));
			Assert.Equal(new object[] { false, true }, new object[] { alliance.Invited.Contains(invited.Id), alliance.BlockedPlayers.Contains(invited.Id) });
			world.RemoveMember(alliance, _player);
			// Once removed, the player may no longer change that alliance's headline.
			Refused(new ChangeAllianceHeadlineCommand(alliance.Id, "Not mine"));
		}

		[Fact]
		public void LeaderPicksANewSymbolOnTheSymbolScreen_AndBuysTheChangeInItsDialog()
		{
			var alliances = Systems.Get<AllianceSystem>();
			_player.Stats[1] = 250;
			// Asks the client for its stats, so the 250 set on the server shows before the symbol
			// screen prices the change.
			EventsManager.SendEvent(new ElroRia.Millenium.PlayerProfile.PlayerStatsRequestEvent());
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.PlayerAlliance != null && Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().HardCurrency.CurrentValue == 250);
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.ChooseSymbol);

			// The balancing's alliance symbols are offered; the player picks the second and confirms.
			Func<PELSALIA.Millennium.AllianceSymbolEntry[]> symbols = () => UnityEngine.Object.FindObjectsOfType<PELSALIA.Millennium.AllianceSymbolEntry>();
			// The screen offers two symbols; 8302 is chosen by its id and confirmed.
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ChooseAllianceSymbol.ChooseAllianceSymbolScreen>() != null && symbols().Length == 2);
			Array.Find(symbols(), e => e.Model.SymbolId == 8302).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.Press(Array.Find(GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ChooseAllianceSymbol.ChooseAllianceSymbolScreen>().GetComponentsInChildren<Slot>(), slot => slot.name == "Confirm").GetComponentInChildren<DefaultButtonWidget>());

			// No change item is held: the dialog buys one for 200 hard currency and uses it; the
			// changed symbol's success dialog closes the screen.
			var dialog = ShownScreen<AllianceChangeSymbolConfirmationDialog>();
			// With no item held, the dialog buys the change and uses it.
			GameStart.Press(dialog.GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => alliances.PlayerAlliance.AllianceSymbolWodId == 8302);
			// The server has symbol 8302, and 250 − 200 = 50 of stat 1 is left.
			Assert.Equal(new object[] { 8302, 50.0 }, new object[] { _server.World.FindAlliance(alliances.AllianceId).SymbolWodId, _player.StatValue(1) });
			GameStart.Press(ShownScreen<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ChooseAllianceSymbol.ChooseAllianceSymbolScreen>() == null);
		}

		[Fact]
		public void PlayerViewsTheRanks_AndOnARanksDetailsScreenWhichRightsItHolds()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.PlayerAlliance != null);
			// Alliance screen, its Manage entry, the manage screen's Ranks entry.
			EventsManager.SendEvent(new OpenScreen().Set("AllianceScreen"));
			// Finds an entry by its id on the named screen, since both screens use the same entry
			// widget type.
			Func<string, int, DefaultButtonWidget> entry = (screen, id) => Array.Find(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.UI.Widgets.Buttons.EntryButtonWidget>(), e => e.IsInitialized && e.Model.Id == id && e.GetComponentInParent<IScreenWidget>().WidgetId == screen)?.transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>();
			GameStart.RunUntil(() => entry("AllianceScreen", (int)AllianceScreenCategoryType.ManageAlliance) != null);
			GameStart.Press(entry("AllianceScreen", (int)AllianceScreenCategoryType.ManageAlliance));
			GameStart.RunUntil(() => entry("ManageAllianceScreen", (int)ManageAllianceScreenCategoryType.ViewRanks) != null);
			GameStart.Press(entry("ManageAllianceScreen", (int)ManageAllianceScreenCategoryType.ViewRanks));
			Func<ElroRia.Millenium.UI.Widgets.Buttons.EntryButtonWidget[]> ranks = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.UI.Widgets.Buttons.EntryButtonWidget>(), e => e.IsInitialized && e.GetComponentInParent<Slot>().name == "Ranks");
			// Five ranks are listed; rank 3's row opens its details.
			GameStart.RunUntil(() => ranks().Length == 5);
			GameStart.Press(Array.Find(ranks(), r => r.Model.Id == 3).transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>());

			// Each right of the balancing shows whether rank 3 holds it.
			Func<ElroRia.Millenium.Alliance.Widgets.ViewRankScreen.ViewRankDetailsRight[]> rights = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Alliance.Widgets.ViewRankScreen.ViewRankDetailsRight>(), e => e.IsInitialized);
			// Eleven rights are shown, each with an icon saying whether rank 3 holds it.
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ViewRankScreen.ViewRankDetailsScreen>() != null && rights().Length == 11);
			// Reads the sprite id of a right's "Available" icon.
			Func<int, string> icon = right => Array.Find(rights(), r => r.Model.RightId == right).transform.Find("Available").GetComponentInChildren<ImageWidget>().Model.SpriteId;
			Assert.Equal(new[] { "check_mark", "exclamation_mark", "exclamation_mark" }, new[] { icon(8001), icon(8002), icon(8010) });   // kick; disband, rename: the leader's
			Assert.Equal("Kick members", Array.Find(rights(), r => r.Model.RightId == 8001).transform.Find("Name").GetComponentInChildren<TMPro.TMP_Text>().text);
		}

		[Fact]
		public void ImpossibleAllianceRequestsAreRefusedAndChangeNothing()
		{
			World world = _server.World;
			PlayerState otherLeader = OtherPlayer();
			AllianceState other = world.CreateAlliance(otherLeader, "Taken", "TKN", "", 1, 1);

			// "taken" clashes with "Taken", ignoring case.
			Refused(new CreateAllianceCommand("taken", "", 1, 1, "NEW"));          // name taken
			// An empty tag is refused.
			Refused(new CreateAllianceCommand("Fresh", "", 1, 1, ""));             // no tag
			// Asks for the members of an id no alliance here has.
			Refused(new GetAllianceMembersQueryCommand(other.Id + 100));           // no such alliance
			// The player is not in this alliance, so cannot kick.
			Refused(new KickAllianceMemberCommand(other.Id, new List<long> { otherLeader.Id })); // not a member
			Refused(new DisbandAllianceCommand(other.Id));
			other.BlockedPlayers.Add(_player.Id);
			// The player is blocked by the alliance, so joining is refused; the block is cleared
			// after.
			Refused(new JoinAllianceCommand(other.Id));                          // blocked by it
			other.BlockedPlayers.Clear();

			// A plain member may neither rank up, kick, disband nor decide applications; the
			// leader may not leave while others remain.
			world.AddMember(other, _player, World.LowestRank);
			PlayerState applicant = OtherPlayer();
			other.Applicants.Add(applicant.Id);
			Refused(new ChangeAllianceMemberRankCommmand(other.Id, _player.Id, World.LeaderRank));
			Refused(new KickAllianceMemberCommand(other.Id, new List<long> { otherLeader.Id }));
			Refused(new DisbandAllianceCommand(other.Id));
			Refused(new DecideAllianceCandidateApplicationCommand(other.Id, applicant.Id, AllianceApplicationDecision.Accept));
			// A member cannot found another alliance.
			Refused(new CreateAllianceCommand("Second", "", 1, 1, "SEC"));         // already in one
			Assert.Equal(World.LowestRank, _player.AllianceRankWodId);
			Assert.Equal(2, other.Members.Count);
			// Nothing changed: same rank, two members, and the applicant still waiting.
			Assert.Contains(applicant.Id, other.Applicants);

			world.RemoveMember(other, _player);
			// The player now leads an alliance with one other member.
			AllianceState mine = world.CreateAlliance(_player, "Mine", "MIN", "", 1, 1);
			world.AddMember(mine, OtherPlayer(), World.LowestRank);
			// RunUntilEvent runs the refused leave and returns the error dialog event it raised;
			// its code is AllianceLeaderCannotLeave.
			Assert.Equal(Com.Elroria.Millennium.Protobuf.ErrorCodes.AllianceLeaderCannotLeave, GameStart.RunUntilEvent<ElroRia.Millenium.UI.Events.Dialog.OpenErrorDialog>(() => Refused(new LeaveAllianceCommand(mine.Id))).Code);
			// The refused leave keeps the player in the alliance.
			Assert.Equal(mine.Id, _player.AllianceId);
		}

		[Fact]
		public void LeaderHandsTheLeadToAMemberOnTheManageScreensTransferScreen_ByItsConfirmation_AndThenLeaves()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.AllianceId > 0);
			AllianceState alliance = _server.World.FindAlliance(alliances.AllianceId);
			PlayerState heir = OtherPlayer();
			AllianceHandlers.Join(_server, alliance, heir);
			// Waits for the client to know the heir, so the transfer screen lists the heir's row.
			GameStart.RunUntil(() => alliances.AllianceMemberHandler.GetAllianceMembers().ContainsKey(heir.Id));
			Assert.Contains((int)ManageAllianceScreenCategoryType.TransferLeadership, alliances.AllianceManageHandler.GetManageAllianceScreenCategories());
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.TransferLeadership);

			// The heir's row hands over the lead; its confirmation names him.
			Func<Widget> row = () => Array.Find(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen.AllianceMembersEntryBase<ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen.AllianceMembersEntryParameters>>(), e => e.IsInitialized && e.Model.MemberId == heir.Id);
			GameStart.RunUntil(() => row() != null);
			GameStart.Press(row().transform.Find("AffirmativeButton").GetComponentInChildren<DefaultButtonWidget>());
			// The confirmation uses the kick dialog type, with the heir's name in its upper text.
			var confirmation = ShownScreen<ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs.AllianceKickPlayerDialog>();
			Assert.Equal("Hand the lead to " + heir.Name + "?", confirmation.transform.Find("UpperContent").GetComponentInChildren<TMPro.TMP_Text>().text);
			GameStart.Press(confirmation.GetComponentInChildren<DialogActionBar>().AffirmativeButton);

			// The old leader is told, and is an officer now.
			GameStart.RunUntil(() => alliance.LeaderId == heir.Id && alliances.CurrentAllianceRankWodId == World.AllianceRanks[World.AllianceRanks.Length - 2]);
			// Waits for the notice dialog's lower text parameters, set once the handover has been
			// heard.
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs.AllianceKickPlayerDialog>()?.Model.LowerTextParams != null);
			Assert.Equal(heir.Name + " now leads [GRD] Guard.", GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs.AllianceKickPlayerDialog>().transform.Find("LowerContent").GetComponentInChildren<TMPro.TMP_Text>().text);

			// The notice closed, the old leader may leave the alliance by its confirmation.
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs.AllianceKickPlayerDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			alliances.AllianceManageHandler.PerformActionByAllianceScreenCategoryType(AllianceScreenCategoryType.LeaveAlliance);
			// No longer the leader, the player may leave; the heir is left as the only member.
			GameStart.Press(ShownScreen<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => alliances.PlayerAlliance == null);
			Assert.Equal(new List<long> { heir.Id }, alliance.Members);
		}

		[Fact]
		public void LeaderRenamesTheAllianceOnTheManageScreensNameAndTagScreen_AndBuysTheChange()
		{
			var alliances = Systems.Get<AllianceSystem>();
			// 80 of stat 1: enough for one change at 50, and it shows whether a refused change is
			// charged.
			_player.Stats[1] = 80;
			EventsManager.SendEvent(new ElroRia.Millenium.PlayerProfile.PlayerStatsRequestEvent());
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.PlayerAlliance != null && Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().HardCurrency.CurrentValue == 80);
			// Another alliance takes the tag "TKN", so the first rename clashes.
			_server.World.CreateAlliance(OtherPlayer(), "Taken", "TKN", "", 7001, 1);
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.ChangeNameTag);

			var screen = ShownScreen<ElroRia.Millenium.Alliance.Widgets.ChangeAllianceNameTag.ChangeAllianceNameTagScreen>();
			// Fills in name and tag, confirms on the screen and presses the confirmation dialog's
			// OK.
			Action<string, string> confirm = (name, tag) =>
			{
				screen.transform.Find("Name").GetComponentInChildren<InputFieldWidget>().InputText = name;
				screen.transform.Find("Tag").GetComponentInChildren<InputFieldWidget>().InputText = tag;
				GameStart.Press(screen.transform.Find("Confirm").GetComponentInChildren<DefaultButtonWidget>());
				GameStart.Press(ShownScreen<AllianceChangeNameTagConfirmationDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			};
			// A taken tag is refused, unpaid; a free one is bought for 50 hard currency.
			Assert.Equal(Com.Elroria.Millennium.Protobuf.ErrorCodes.JoinAllianceInvalidName, GameStart.RunUntilEvent<ServerCreateAllianceError>(() => confirm("Sentinels", "TKN")).ErrorMessage.Code);
			// The refusal leaves the name "Guard" and all 80 currency.
			Assert.Equal(new object[] { "Guard", 80.0 }, new object[] { _server.World.FindAlliance(alliances.AllianceId).Name, _player.StatValue(1) });
			GameStart.RunUntil(() => Array.Exists(GameStart.Shown<DialogWithDynamicLabel>()?.GetComponentsInChildren<TMPro.TMP_Text>() ?? new TMPro.TMP_Text[0], t => t.text == "The name or tag is empty or already taken."));
			// The error dialog is dismissed and the confirmation dialog has closed before the
			// second try.
			GameStart.Press(GameStart.Shown<DialogWithDynamicLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => GameStart.Shown<AllianceChangeNameTagConfirmationDialog>() == null);
			confirm("Sentinels", "SNT");
			GameStart.RunUntil(() => alliances.PlayerAlliance.AllianceTag == "SNT");
			// 80 − 50 = 30 is left after the rename to "Sentinels".
			Assert.Equal(new object[] { "Sentinels", 30.0 }, new object[] { alliances.PlayerAlliance.AllianceName, _player.StatValue(1) });
			GameStart.RunUntil(() => GameStart.Shown<DialogWithDynamicLabel>() != null);
			Assert.Equal("Your alliance is now [SNT] Sentinels.", GameStart.Shown<DialogWithDynamicLabel>().transform.Find("Content").GetComponentInChildren<TMPro.TMP_Text>().text);
		}

		[Fact]
		public void PlayerOpensAnAlliancesStatisticsFromItsPublicProfile_ItsMembersByMightAndItsFunds()
		{
			var alliances = Systems.Get<AllianceSystem>();
			AllianceState alliance = _server.World.CreateAlliance(OtherPlayer(), "Wardens", "WRD", "", 7001, 1);
			alliance.Funds = 300;
			// Opens the public profile of an alliance the player is not in.
			alliances.AllianceHelper.OpenPublicAllianceScreen(alliance.Id);
			var actionBar = ShownScreen<ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen.AlliancePublicProfileActionbar>();
			GameStart.Press(actionBar.transform.Find("Statistics").GetComponentInChildren<DefaultButtonWidget>());

			// The members' might ranking and the alliance's statistics.
			Func<AllianceStatsMemberEntry[]> members = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<AllianceStatsMemberEntry>(), e => e.IsInitialized);
			// One member listed: the leader, the only member.
			GameStart.RunUntil(() => GameStart.Shown<AllianceStatsScreen>() != null && members().Length == 1);
			Assert.Equal(_server.World.Find(alliance.LeaderId).Name, members()[0].Model.PlayerName);
			Func<ElroRia.Millenium.PlayerProfile.PlayerProfileStatEntry> funds = () => Array.Find(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.PlayerProfile.PlayerProfileStatEntry>(), e => e.IsInitialized);
			GameStart.RunUntil(() => funds() != null);
			// The funds stat entry carries the "Alliance funds" label.
			Assert.Contains("Alliance funds", Array.ConvertAll(funds().GetComponentsInChildren<TMPro.TMP_Text>(), t => t.text));
		}

		[Fact]
		public void StatisticsOpenedAfterTheLanguageScreen_ItsBackLeavesTheAllianceScreenOpen()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.PlayerAlliance != null);
			GameStart.Press(ShownScreen<DialogWithDynamicLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);   // the created dialog
			ShownScreen<AllianceScreen>();   // its OK opens it
			// The Language screen confirmed (its list goes back to the pool), then Statistics, whose list may be that one.
			alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.ChooseLanguage);
			var language = ShownScreen<ElroRia.Millenium.Alliance.Widgets.ChooseAllianceLanguage.ChooseAllianceLanguageScreen>();
			GameStart.Press(Array.Find(language.GetComponentsInChildren<DefaultButtonWidget>(), b => b.GetComponentInChildren<TMPro.TMP_Text>().text == "Confirm"));
			// The language screen must have closed before the statistics screen opens.
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ChooseAllianceLanguage.ChooseAllianceLanguageScreen>() == null);
			alliances.AllianceManageHandler.PerformActionByAllianceScreenCategoryType(AllianceScreenCategoryType.AllianceStats);
			// Back on the statistics title bar must close only that screen and leave the alliance
			// screen open.
			GameStart.Press(ShownScreen<AllianceStatsScreen>().GetComponentInChildren<ScreenTitleBarBase>().GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => GameStart.Shown<AllianceStatsScreen>() == null);
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectOfType<ScreenManager>().IsScreenActive("AllianceScreen"));
			Assert.NotNull(GameStart.Shown<AllianceScreen>());
		}

		[Fact]
		public void TheAlliancesMembersHandOverStatisticsAndLanguageScreens_ShowTheirTitles()
		{
			var alliances = Systems.Get<AllianceSystem>();
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => alliances.PlayerAlliance != null);
			GameStart.Press(ShownScreen<DialogWithDynamicLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);   // the created dialog
			ShownScreen<AllianceScreen>();   // its OK opens it
			// Opens a screen, checks its title bar contains the title, closes it and waits for it
			// to go before the next one opens.
			Action<Action, Func<Widget>, string> opens = (open, shown, title) =>
			{
				open();
				GameStart.RunUntil(() => shown() != null);
				Assert.Contains(title, Array.ConvertAll(shown().GetComponentInChildren<ScreenTitleBarBase>().GetComponentsInChildren<TMPro.TMP_Text>(), t => t.text));
				EventsManager.SendEvent<CloseActiveScreen>(null);
				GameStart.RunUntil(() => shown() == null);
			};
			opens(() => alliances.AllianceManageHandler.PerformActionByAllianceScreenCategoryType(AllianceScreenCategoryType.Members),
				() => GameStart.Shown<ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen.AllianceMembersScreen>(), "Members");
			// Transferring leadership uses the members screen type with a different title.
			opens(() => alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.TransferLeadership),
				() => GameStart.Shown<ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen.AllianceMembersScreen>(), "Hand over the lead");
			opens(() => alliances.AllianceManageHandler.PerformActionByAllianceScreenCategoryType(AllianceScreenCategoryType.AllianceStats),
				() => GameStart.Shown<AllianceStatsScreen>(), "Statistics");
			opens(() => alliances.AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(ManageAllianceScreenCategoryType.ChooseLanguage),
				() => GameStart.Shown<ElroRia.Millenium.Alliance.Widgets.ChooseAllianceLanguage.ChooseAllianceLanguageScreen>(), "Language");
		}

		/// <summary>
		/// The members screen opened as the alliance's manage screen opens it, once the game heard of
		/// the member's joining (a later news rebuilds the rows); the member's row.
		/// </summary>
		private static AllianceMembersEntry OpenMembersScreenRow(long allianceId, long memberId)
		{
			// Waits until the client knows the member, so the members screen opens with that
			// member's row.
			GameStart.RunUntil(() => Systems.Get<AllianceSystem>().AllianceMemberHandler.GetAllianceMembers().ContainsKey(memberId));
			EventsManager.SendEvent(new OpenScreen().Set("AllianceMembersScreen", new ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen.AllianceMembersScreenParameters().Set(allianceId)));
			// Finds the initialized row of the member by id, or null.
			Func<AllianceMembersEntry> row = () => Array.Find(UnityEngine.Object.FindObjectsOfType<AllianceMembersEntry>(), e => e.IsInitialized && e.Model.MemberId == memberId);
			GameStart.RunUntil(() => row() != null);
			return row();
		}

		/// <summary>The dialog shown with these texts, once it is.</summary>
		private static DialogWithLabel Told(params string[] texts)
		{
			// Returns the first initialized label dialog in which each given text appears in some
			// text element; with no texts, any initialized dialog matches.
			Func<DialogWithLabel> dialog = () => Array.Find(UnityEngine.Object.FindObjectsOfType<DialogWithLabel>(), d => d.IsInitialized
				&& Array.TrueForAll(texts, t => Array.Exists(d.GetComponentsInChildren<TMPro.TMP_Text>(), x => x.text == t)));
			GameStart.RunUntil(() => dialog() != null);
			return dialog();
		}

		private PlayerState OtherPlayer()
		{
			// Registers a new player on the World with a unique device name, so every call gives a
			// separate player who is not logged in.
			return _server.World.Register("device-" + Guid.NewGuid().ToString("N"), null, "pw", "en", "US");
		}

		private void Listen<T>() where T : class, IGameEvent
		{
			// Saves the latest event of type T; the matching remover is kept for Dispose.
			Action<T> listener = e => _last[typeof(T)] = e;
			EventsManager.AddListener(listener);
			_removeListeners.Add(() => EventsManager.RemoveListener(listener));
		}

		private T Event<T>() where T : class, IGameEvent
		{
			object e;
			// Fails if no event of type T came, and removes it so the next call needs a fresh one.
			Assert.True(_last.TryGetValue(typeof(T), out e), typeof(T).Name + " not sent");
			_last.Remove(typeof(T));
			return (T)e;
		}

		private void Send(IClientServerCommand command)
		{
			// Sends through the client's network and waits until the promise is no longer pending;
			// it must have resolved.
			IPromise sent = _network.SendCommand(command);
			GameStart.RunUntil(() => sent.State != Statuses.Pending);
			Assert.Equal(Statuses.Resolved, sent.State);
		}

		private void Refused(IClientServerCommand command)
		{
			// As Send, but the command must be rejected; rejection only proves the server said no,
			// and the tests check state separately.
			IPromise sent = _network.SendCommand(command);
			GameStart.RunUntil(() => sent.State != Statuses.Pending);
			Assert.Equal(Statuses.Rejected, sent.State);
		}
	}
}
