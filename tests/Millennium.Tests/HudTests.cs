using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading;
using ElroRia.Millenium.Buildings.Widgets.ConstructionAndUpgrade;
using ElroRia.Millenium.Hud.Widgets.HudHeader;
using ElroRia.Millenium.Network.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using GameServer;
using static Millennium.Tests.GameStart;
using Helpshift;
using Opencoding.CommandHandlerSystem;
using PELSALIA.Millennium;
using PushNotifications;
using UnityEngine;
using Xunit;

namespace Millennium.Tests
{
	/// <summary>
	/// The area's systems as Start brings them up from the shipped data: tracking and monitoring
	/// post to the local addresses their settings name; notifications, support and AppsFlyer reach
	/// their plug-in stand-ins; the HUD's resource bar shows the player's values from the server.
	/// </summary>
	[Collection("Engine")]
	public class HudTests : IDisposable
	{
		private readonly string _save = Path.Combine(Path.GetTempPath(), "hud-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Server _server = GameStart.StartServer();

		public HudTests()
		{
			GameStart.Restart();
			NativeNotifications.Reset();
		}

		public void Dispose()
		{
			GameStart.Restart();
			NativeNotifications.Reset();
			AppsFlyer.Reset();
			_server.Stop();
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		[Fact]
		public void Tracking_PostsTheAppStartStep_AsTheFirstSessionThenAsTheNextOne()
		{
			using (var tracking = new FormListener(SystemField("TrackingSystem", "_trackingServerUrl")))
			{
				for (int start = 1; start <= 2; start++)
				{
					Start.Program.SetUp(Start.Program.FindData(), _save, _server.Port);
					// Matched on its count: a post of an earlier test's start may still arrive late on a busy machine.
					NameValueCollection step = RunUntilPosted(tracking, f => f["Funnel_state_name"] == "LOADING_STEP_APP_START" && f["Session_count"] == start.ToString());
					Assert.Equal("142", step["eventId"]);
					Assert.Equal(start == 1 ? "First" : "Normal", step["Session_type"]);
					Assert.Equal("31", step["GameId"]);
					// The player closes the game, which saves, and starts it again.
					Engine.Quit();
					Engine.Reset();
					while (tracking.Received.TryDequeue(out _)) { }
				}
			}
		}

		[Fact]
		public void Monitoring_PostsTheStartupLoadingTime_AndAnUncaughtExceptionWithTheEventsBeforeIt()
		{
			using (var splunk = new FormListener(AssetField("SplunkEventsConfig", "SplunkUrl")))
			{
				Start.Program.SetUp(Start.Program.FindData(), _save, _server.Port);
				// The loading flow opens the asset bundles; monitoring's settings come from them.
				bool opened = false;
				Systems.Get<AssetBundlesSystem>().LoadAssetAsync<SplunkEventsConfig>("__essentialfiles__/assetbundles", "SplunkEventsConfig").Then(c => opened = true);
				GameStart.RunUntil(() => opened);
				RunFrames(5);
				EventsManager.SendEvent(new StartupLoadingEvent().Set(2.5));
				// An uncaught exception is reported with the events that led up to it.
				UnityEngine.Debug.LogException(new InvalidOperationException("boom"));
				NameValueCollection posted = RunUntilPosted(splunk, f => f["eventId"] == "1000");
				Assert.Equal("31", posted["gameId"]);
				NameValueCollection crash = RunUntilPosted(splunk, f => f["eventId"] == "2000" && f["exceptionName"].Contains("InvalidOperationException"));
				Assert.Contains("StartupLoadingEvent", crash["lastEventsQueue"]);
			}
		}

		[Fact]
		public void FirstStart_WithoutFteSkip_PlaysTheFirstTimeTutorialOnceTheHudIsReady_ThenLogsIn()
		{
			using (var tracking = new FormListener(SystemField("TrackingSystem", "_trackingServerUrl")))
			{
				int logins = 0;
				Action<ElroRia.Moonshots.CoreNetwork.LoginSuccessEvent> onLoggedIn = e => logins++;
				EventsManager.AddListener(onLoggedIn);
				try
				{
					// A new device: the game registers, then loads the tutorial scene, whose manager starts the
					// first-time tutorial once the HUD is ready.
					Start.Program.SetUp(Start.Program.FindData(), _save, _server.Port);
					WaitForHud();
					// The footer's Main (world map) button comes locked under its cover: the base has no place on the map yet.
					Transform main = Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>().transform.Find("Main");
					var worldMap = Systems.Get<ElroRia.Millenium.WorldMap.WorldMapSystem>();
					bool[] atFirst = { worldMap.IsPlayerAbleToAccessWorldmap, main.GetComponentInChildren<UnityEngine.UI.Button>().interactable, main.Find("Icon")?.gameObject.activeSelf == true };
					RunUntilPosted(tracking, f => f["Funnel_state_name"] == "TUTORIAL_START");
					RunUntilPosted(tracking, f => f["Funnel_state_name"] == "TUTORIAL_END");
					// The tutorial's end logs the registered player in, once, and the next start has no tutorial.
					GameStart.RunUntil(() => logins > 0);
					RunFrames(50);
					Assert.Equal(1, logins);
					Assert.False(string.IsNullOrEmpty(Systems.Get<AccountSystem>().PlayerName));
					Assert.False(Systems.Get<ElroRia.Millenium.Network.MillenniumNetworkSystem>().FirstTimeExperienceEnabled);
					// The login puts the base on the map: the button is free, its cover gone.
					GameStart.RunUntil(() => worldMap.IsPlayerAbleToAccessWorldmap && main.Find("Icon") == null);
					Assert.Equal(new[] { false, false, true, true, true, false }, atFirst.Concat(new[] { worldMap.IsPlayerAbleToAccessWorldmap, main.GetComponentInChildren<UnityEngine.UI.Button>().interactable, main.Find("Icon") != null }));
					// The tutorial over, its badges are on again: another player's mail counts on the HUD's mail button.
					MailHandlers.Deliver(_server, _server.World.Register("device-friend", null, "pw", "en", "US"), new List<GameServer.PlayerState> { _server.World.Find(Systems.Get<AccountSystem>().PlayerId) }, "Hello", "Welcome", Com.Elroria.Millennium.Protobuf.Mail.Category.Inbox);
					Func<BadgeWidget> badge = () => Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>()?.transform.Find("HudMailButton").GetComponentInChildren<BadgeWidget>();
					GameStart.RunUntil(() => badge() != null);
					Assert.Equal("1", badge().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
				}
				finally
				{
					EventsManager.RemoveListener(onLoggedIn);
				}
			}
		}

		[Fact]
		public void Notifications_TheLoginRegistersForPushUnderThePlayersId_AndACancelledNotificationLeavesTheDevice()
		{
			GameStart.StartAndLogIn(_server, _save);
			var notifications = Systems.Get<NotificationSystem>();
			Assert.Equal(Systems.Get<AccountSystem>().PlayerId.ToString(), NativeNotifications.Current.Alias);
			Assert.Equal(new[] { "en-us" }, NativeNotifications.Current.Tags);

			int vault = (int)LocalNotificationType.VAULT;
			int building = (int)LocalNotificationType.BUILDING;
			notifications.LocalNotification("Vault", "open", 1000, vault, false);
			notifications.LocalNotification("Vault", "open later", 2000, vault, false);
			notifications.LocalNotification("Building", "done", 1500, building, false);
			Assert.Equal(2000, NativeNotifications.Scheduled[vault].FireTime);

			EventsManager.SendEvent(new CancelLocalNotificationEvent(LocalNotificationType.VAULT));
			// (The special chest's notifications of the first start stay on the device too.)
			Assert.Equal(new[] { building }, NativeNotifications.Scheduled.Keys.Where(id => id == vault || id == building));
		}

		[Fact]
		public void Notifications_AConstructionSchedulesItsEndOnTheDevice_AndItsCancelTakesItOff()
		{
			GameStart.StartAndLogIn(_server, _save);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetBuildingId(1) == 300101);
			int building = (int)LocalNotificationType.BUILDING;
			double started = TimestampUtil.CurrentTime;

			// A laboratory (60 s to build) in slot 2; the device's log shows what it schedules.
			var log = new StringWriter();
			TextWriter console = System.Console.Out;
			System.Console.SetOut(log);
			try
			{
				EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(2, 300201));
				GameStart.RunUntil(() => NativeNotifications.Scheduled.ContainsKey(building));
			}
			finally
			{
				System.Console.SetOut(console);
			}
			Assert.Contains("Local notification " + building + " at " + DateTimeOffset.FromUnixTimeSeconds(NativeNotifications.Scheduled[building].FireTime).UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss") + " UTC: Construction complete / ", log.ToString());
			Assert.InRange(NativeNotifications.Scheduled[building].FireTime - started, 58, 61);
			Assert.Equal("Construction complete", NativeNotifications.Scheduled[building].Title);
			Assert.Equal(Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetLocalizedName(300201) + " is built", NativeNotifications.Scheduled[building].Message);

			Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING").OnCancel();
			GameStart.RunUntil(() => !NativeNotifications.Scheduled.ContainsKey(building));
		}

		[Fact]
		public void Hud_LoadsWithItsScene_ItsHeaderShowsThePlayersResourcesAndHardCurrency_AndFollowsTheirChange()
		{
			GameStart.StartAndLogIn(_server, _save);
			GameServer.PlayerState player = _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
			WaitForHud();

			// The header's resource bar and hard currency button, spawned by the HUD loader from their shipped views,
			// show what the server holds; the amount goes through the label's localization, as every label text does.
			Func<HudHeaderResourceEntry, string> shown = e => e.GetComponentInChildren<LabelWidget>().GetComponent<TMPro.TextMeshProUGUI>().text;
			Func<int, string> asServer = stat => Systems.Get<LocalizationSystem>().Text(player.StatValue(stat).ToQuantityString());
			Func<bool> resourcesFollow = () => UnityEngine.Object.FindObjectsOfType<HudHeaderResourceEntry>().Count(e => shown(e) == asServer(e.Model.ResourceId)) == 4;
			var hardCurrency = Shown<HudHeader>().GetComponentsInChildren<ElroRia.Millenium.UI.Widgets.Buttons.TopHudButtonWidget>()[1];
			Func<bool> hardCurrencyFollows = () => hardCurrency.transform.Find("Amount").GetComponent<TMPro.TextMeshProUGUI>().text == player.StatValue(1).ToQuantityString();
			GameStart.RunUntil(() => resourcesFollow() && hardCurrencyFollows() && player.StatValue(10) > 0);

			// The player builds a laboratory at once: what the server charges comes to the header.
			var buildings = Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>();
			GameStart.RunUntil(() => buildings.GetBuildingId(1) == 300101);
			double held = player.StatValue(10) + player.StatValue(11);
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(2, 300201, true));
			GameStart.RunUntil(() => buildings.GetBuildingId(2) == 300201 && resourcesFollow() && hardCurrencyFollows());
			Assert.True(player.StatValue(10) + player.StatValue(11) < held);

			// The floating boost button leaves the HUD while prospecting, comes back with the base and opens the boost screen.
			var floating = Shown<HudFloatingAction>();
			GameObject boostSlot = floating.transform.Find("Boost").gameObject;
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PROSPECTING));
			GameStart.RunUntil(() => !boostSlot.activeSelf);
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PLAYER_BASE));
			GameStart.RunUntil(() => boostSlot.activeSelf);
			OpenScreen opened = RunUntilEvent<OpenScreen>(() => Press(floating.transform.Find("Boost").GetComponentInChildren<HudFloatingActionButtonDefault>()));
			Assert.Equal("BoostScreen", opened.WidgetId);
		}

		[Fact]
		public void HudTaskList_ShowsARunningConstructionWithItsFreeSkipButton_UntilTheConstructionEnds_ThenItsNoticeShows()
		{
			GameStart.StartAndLogIn(_server, _save);
			GameServer.PlayerState player = _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
			WaitForHud();
			var buildings = Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>();
			GameStart.RunUntil(() => buildings.GetBuildingId(1) == 300101);

			// A laboratory (60 s, under the 5 minutes skipped for free) in slot 2: its task shows in the HUD's list.
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(2, 300201));
			ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget entry = null;
			GameStart.RunUntil(() => (entry = Shown<ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget>()) != null);
			Assert.Equal("Free", entry.transform.Find("Action").GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text);
			ITask task = Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING");
			var skip = RunUntilEvent<ElroRia.Millenium.Tasks.Events.TimeSkipTaskEvent>(() => Press(entry.transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>()));
			Assert.Equal(task.UniqueId, skip.UniqueTaskId);
			Assert.False(skip.SkipWithHardCurrency);

			// The server ends it for free: its entry leaves the list.
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget>() == null);

			// The HUD's notification area shows the finished construction until its time is over.
			ElroRia.Millenium.Notifications.Widgets.GenericNotificationWidget notice = null;
			GameStart.RunUntil(() => (notice = Shown<ElroRia.Millenium.Notifications.Widgets.GenericNotificationWidget>()) != null && notice.gameObject.activeInHierarchy);
			Func<string, string> text = name => notice.transform.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;
			Assert.Equal("Construction complete", text("Header"));
			Assert.Equal(buildings.GetLocalizedName(300201) + " is built", text("Body"));
			GameStart.RunUntil(() => !notice.gameObject.activeInHierarchy);

			// Two riflemen trained from their production screen: the training shows in the list with its speed-up
			// button, and leaves it once they are trained.
			EventsManager.SendEvent(new ElroRia.Millenium.UI.Helpers.Events.OpenUnitProductionScreenEvent().Set(101));
			ElroRia.Millenium.Units.Widgets.Production.UnitDetailProductionScreen production = null;
			GameStart.RunUntil(() => (production = Shown<ElroRia.Millenium.Units.Widgets.Production.UnitDetailProductionScreen>()) != null);
			production.GetComponentInLayoutSlot<SliderWithInputField>("QuantitySlider").CurrentValue = 2;
			Press(production.GetComponentInLayoutSlot<DefaultButtonWidget>("TrainButton"));
			GameStart.RunUntil(() => (entry = Shown<ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget>()) != null && entry.Model.ActiveTask.Type == "UNIT");
			Assert.Equal("Speed up", entry.transform.Find("Action").GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text);
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget>() == null, 30);
			Assert.Equal(2, player.Units[101]);
		}

		private void ClaimTheFirstQuest()
		{
			var book = Systems.Get<ElroRia.Millenium.Quest.QuestsSystem>().BaseQuestHandler;
			GameStart.RunUntil(() => book.IsQuestCompleted(1001));
			EventsManager.SendEvent(new ElroRia.Millenium.Quest.Events.FinishQuestEvent().Set(1001));
			GameStart.RunUntil(() => book.GetRecommendedQuestList().Contains(1002));
		}

		[Fact]
		public void Guidance_TheRecommendedQuestsButtonRunsItsGuide_WhichHighlightsTheRunningConstructionOfTheQuestsBuildingInTheHud()
		{
			GameStart.StartAndLogIn(_server, _save);
			WaitForHud();
			var buildings = Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>();
			GameStart.RunUntil(() => buildings.GetBuildingId(1) == 300101);
			// A refinery, the building of the recommended quest (gather oxygen), under construction in slot 2.
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(2, 300301));
			ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget entry = null;
			GameStart.RunUntil(() => (entry = Shown<ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget>()) != null);

			// The player's quests came in at login, the first one done by the food a new player holds: the HUD shows the
			// one in progress, short of its 6,000 oxygen.
			ElroRia.Millenium.Quest.Widgets.HudRecommendedText recommended = null;
			Func<string, string> shows = slot => recommended.transform.Find(slot).GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text;
			GameStart.RunUntil(() => (recommended = Shown<ElroRia.Millenium.Quest.Widgets.HudRecommendedText>()) != null
				&& shows("Progress") == "5,000/6,000" && shows("Description") == "Build up your oxygen stock.");
			// The first one claimed; back from the world map by the footer's main button, the HUD shows the recommended quest.
			ClaimTheFirstQuest();
			UnityEngine.UI.Button main = Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>().transform.Find("Main").GetComponentInChildren<UnityEngine.UI.Button>();
			main.onClick.Invoke();
			main.onClick.Invoke();
			GameStart.RunUntil(() => (recommended = Shown<ElroRia.Millenium.Quest.Widgets.HudRecommendedText>()) != null);

			// Its button runs the quest's step-by-step guide (a shipped tree): it finds the refinery's
			// construction and the task list highlights its action button.
			ShowHighlightEvent highlight = RunUntilEvent<ShowHighlightEvent>(() => Press(recommended.transform.Find("GoTo").GetComponentInChildren<ExpandingButton>()));
			Assert.Same(entry.GetActionWidget().transform, highlight.Target);
			// The HUD's highlight frame and hand stand over it, with the hint that it is free to finish.
			Assert.Equal(highlight.Target.position, UnityEngine.Object.FindObjectOfType<TutorialUIHighlight>().transform.position);
			Assert.Equal(highlight.Target.position, UnityEngine.Object.FindObjectOfType<TutorialHandAccent>().transform.position);
			TutorialHint hint = null;
			GameStart.RunUntil(() => (hint = Shown<TutorialHint>()) != null);
			Assert.Equal("Finish it for free", hint.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			var guide = UnityEngine.Object.FindObjectOfType<PELSALIA.Millennium.GuideTrees.QuestIncreaseProductionGuide>();
			Assert.Equal(300301, guide.BuildingLevelWodId);

			// The highlighted button finishes it; an hour on the server's clock fills the refinery's metal to its 6,000, the
			// metal quest's next level (1002), of which the server tells the client nothing.
			GameServer.PlayerState player = _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
			var book = Systems.Get<ElroRia.Millenium.Quest.QuestsSystem>().BaseQuestHandler;
			Press(entry.transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => player.Stats.GetValueOrDefault(30) == 18000);
			DateTime now = DateTime.UtcNow;
			_server.World.Clock = () => now.AddHours(1);
			GameStart.RunUntil(() => player.Stats[10] == 6000);
			// The refinery's upgrade (100 metal, filled again while it runs) finished for free: its completion brings the quest
			// done to the quest book.
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(2, 300302));
			GameStart.RunUntil(() => (entry = Shown<ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget>()) != null && player.Stats[10] == 5900);
			_server.World.Clock = () => now.AddHours(2);
			GameStart.RunUntil(() => player.Stats[10] == 6000);
			Press(entry.transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => book.IsQuestCompleted(1002));
		}

		[Fact]
		public void RecommendedQuest_APackUsedOnAScreenCompletesIt_TheScreensCloseRunsTheHudsCompletionThrough()
		{
			GameStart.StartAndLogIn(_server, _save);
			var guided = new List<GuideQuestEvent>();
			Action<GuideQuestEvent> onGuide = e => guided.Add(e);
			EventsManager.AddListener(onGuide);
			WaitForHud();
			ElroRia.Millenium.Quest.Widgets.HudRecommendedText recommended = null;
			GameStart.RunUntil(() => (recommended = Shown<ElroRia.Millenium.Quest.Widgets.HudRecommendedText>()) != null
				&& recommended.transform.Find("Progress").GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text == "5,000/6,000");
			ExpandingButton goTo = recommended.transform.Find("GoTo").GetComponentInChildren<ExpandingButton>();

			// An oxygen pack used on the store's screen completes the oxygen quest; the screen closed, the HUD
			// plays the completion (its Go button off) through to its end (on again).
			_server.World.Players()[0].AddConsumables(3011, 1);
			EventsManager.SendEvent(new ElroRia.Millenium.UI.Helpers.Events.OpenConsumablesScreenEvent());
			ElroRia.Millenium.Consumables.Widgets.PlayerStoreConsumableScreen screen = null;
			GameStart.RunUntil(() => (screen = Shown<ElroRia.Millenium.Consumables.Widgets.PlayerStoreConsumableScreen>()) != null);
			// The player stays on it for more than ten seconds.
			float opened = Time.time;
			GameStart.RunUntil(() => Time.time - opened > 12, 30);
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Consumables.Events.ActivateConsumablesEvent().Set(new Dictionary<int, int> { { 3011, 1 } }));
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Quest.QuestsSystem>().BaseQuestHandler.IsQuestCompleted(1101));
			Press(screen.GetComponentInLayoutSlot<ScreenTitleBarBase>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
			float closed = Time.time;
			GameStart.RunUntil(() => !goTo.Interactable);
			GameStart.RunUntil(() => goTo.Interactable);

			// Ten seconds at the base with nothing open, counted from the screen's close, start the step-by-step guide of the
			// recommended quest, now the silicates one; none started while the screen was open.
			GameStart.RunUntil(() => guided.Count > 0, 30);
			EventsManager.RemoveListener(onGuide);
			Assert.True(Time.time - closed >= 10);
			Assert.Equal(new[] { "1201 StepByStep" }, guided.Select(e => e.QuestLevelWodId + " " + e.GuidanceToFollow));
		}

		[Fact]
		public void RecommendedQuest_OnceTheStartingQuestsAreDone_NamesTheSilicatesQuest_AndAfterTheOxygenClaimAndALoginTheOxygensNextLevel()
		{
			GameStart.StartAndLogIn(_server, _save);
			WaitForHud();
			ElroRia.Millenium.Quest.Widgets.HudRecommendedText recommended = null;
			Func<string, string> shown = slot => recommended.transform.Find(slot).GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text;
			GameStart.RunUntil(() => (recommended = Shown<ElroRia.Millenium.Quest.Widgets.HudRecommendedText>()) != null && shown("Progress") == "5,000/6,000");
			ExpandingButton goTo = recommended.transform.Find("GoTo").GetComponentInChildren<ExpandingButton>();

			// A new player's metal has done the metal quest; back at the base from the world map, an oxygen pack
			// used does the oxygen quest, neither claimed. Through the completion, the HUD goes on to the quest
			// still open, the silicates one.
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
			RunUntilEvent<ShowRecommendedQuestAnimationFinishedEvent>(() => EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PLAYER_BASE)));
			_server.World.Players()[0].AddConsumables(3011, 1);
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Consumables.Events.ActivateConsumablesEvent().Set(new Dictionary<int, int> { { 3011, 1 } }));
			GameStart.RunUntil(() => !goTo.Interactable);
			GameStart.RunUntil(() => goTo.Interactable);
			GameStart.RunUntil(() => shown("Description") == "Build up your silicates stock.", 30);
			Assert.Equal("2,000/100,000", shown("Progress"));

			// The oxygen quest claimed from the quest book while the metal one waits for its claim: its next level
			// is given, and the HUD keeps the open silicates quest with its own figures, not the claimed one's.
			Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>().transform.Find("Quest").GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Quest.Widgets.QuestbookEntry>().Length == 4);
			Press(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Quest.Widgets.QuestbookEntry>().Single(e => e.Model.QuestType == ElroRia.Millenium.Quest.QuestType.BaseQuest).GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.Quest.Widgets.BaseQuestEntry>() != null);
			UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Quest.Widgets.BaseQuestEntry>().Single(e => e.Model.BaseQuestId == 1101)
				.transform.Find("Complete").GetComponentInChildren<DefaultButtonWidget>().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			var book = Systems.Get<ElroRia.Millenium.Quest.QuestsSystem>().BaseQuestHandler;
			GameStart.RunUntil(() => book.GetBaseQuestCurrentProgress(1102) == 6000);
			GameStart.RunUntil(() => shown("Description") != "Recommended", 30);
			Assert.Equal(new[] { "2,000/100,000", "Build up your silicates stock." }, new[] { shown("Progress"), shown("Description") });

			// Logged in again, the metal quest still unclaimed: the HUD names the oxygen quest's next level, first in order.
			GameStart.Restart();
			GameStart.StartAndLogIn(_server, _save);
			WaitForHud();
			GameStart.RunUntil(() => (recommended = Shown<ElroRia.Millenium.Quest.Widgets.HudRecommendedText>()) != null
				&& shown("Progress") == "6,000/10,000" && shown("Description") == "Build up your oxygen stock.");
		}

		[Fact]
		public void GameMenu_OpenedFromTheHud_ContactUsOpensTheFaqsWithThePlayersIdsOnTheTicket_AndAccountOpensTheAccountScreen_TheBackKeyClosesEach()
		{
			GameStart.StartAndLogIn(_server, _save);
			HelpshiftSdk sdk = HelpshiftSdk.getInstance();
			sdk.Calls.Clear();
			// The game menu: its settings and support categories.
			var menu = OpenGameMenu();
			Assert.Equal(new[] { "Settings", "Support" }, menu.GetComponentsInChildren<LabelWidget>().Select(l => l.GetComponent<TMPro.TextMeshProUGUI>().text));
			DefaultButtonWidget MenuButton(string text) => GameMenuButton(menu, text);

			Press(MenuButton("Contact us"));
			int faqs = sdk.Calls.FindIndex(c => c.Key == "showFAQs");
			var fields = (Dictionary<string, string[]>)((Dictionary<string, object>)sdk.Calls[faqs].Value[0])["hs-custom-issue-field"];
			Assert.Equal(Systems.Get<AccountSystem>().PlayerId.ToString(), fields["Player ID"][1]);
			// The ticket's metadata is brought up to date just before the FAQs open.
			var metaData = (Dictionary<string, object>)sdk.Calls[faqs - 1].Value[0];
			Assert.Equal(fields["Player ID"][1], metaData["PlayerID"]);

			// The settings' account button opens the account screen.
			Press(MenuButton("Account"));
			AccountManagementScreen account = null;
			GameStart.RunUntil(() => (account = UnityEngine.Object.FindObjectsOfType<AccountManagementScreen>().FirstOrDefault(w => w.IsInitialized && w.gameObject.activeInHierarchy)) != null);

			// The back key closes the top dialog first, the create-account dialog that the account screen opens for a player
			// with no email, then the top screen, the account screen, then the game menu, which has no close button.
			PlayerCreateAccountDialog dialog = null;
			GameStart.RunUntil(() => (dialog = Shown<PlayerCreateAccountDialog>()) != null && dialog.gameObject.activeInHierarchy);
			Input.PressKey(KeyCode.Escape);
			GameStart.RunUntil(() => !dialog.gameObject.activeInHierarchy);
			Assert.True(account.gameObject.activeInHierarchy);
			Input.PressKey(KeyCode.Escape);
			GameStart.RunUntil(() => !account.gameObject.activeInHierarchy);
			Assert.True(menu.gameObject.activeInHierarchy);
			Input.PressKey(KeyCode.Escape);
			GameStart.RunUntil(() => !menu.gameObject.activeInHierarchy);
		}

		[Fact]
		public void GameMenu_TheLaboratoryButtonStaysLockedUntilALaboratoryIsBuilt_ThenGoesToIt()
		{
			GameStart.StartAndLogIn(_server, _save);
			var buildings = Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>();
			GameStart.RunUntil(() => buildings.GetBuildingId(1) == 300101);
			GameMenuButtonSerializable laboratory = null;
			Systems.Get<AssetBundlesSystem>().LoadAssetAsync<GameMenuButtonSerializable>("__essentialfiles__/assetbundles", "LaboratoryGameMenuButton").Then(b => laboratory = b);
			GameStart.RunUntil(() => laboratory != null);
			var goTo = new List<ElroRia.Millenium.UI.GoTo.Events.GoToEvent>();
			Action<ElroRia.Millenium.UI.GoTo.Events.GoToEvent> onGoTo = e => goTo.Add(e);
			EventsManager.AddListener(onGoTo);
			try
			{
				Assert.True(laboratory.IsLocked);
				laboratory.DoAction();
				Assert.Empty(goTo);

				// Built at once with hard currency.
				EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(2, 300201, true));
				GameStart.RunUntil(() => buildings.GetBuildingId(2) == 300201);
				Assert.False(laboratory.IsLocked);
				laboratory.DoAction();
				var sent = Assert.Single(goTo);
				Assert.Equal(ElroRia.Millenium.UI.GoTo.GoToType.GoToBuildingScreen, sent.Type);
				Assert.Equal(3002, sent.TargetWodId);
			}
			finally
			{
				EventsManager.RemoveListener(onGoTo);
			}
		}

		[Fact]
		public void AppsFlyer_IsStartedAtLoginUnderThePlayersId()
		{
			GameStart.FirstStart(_server, _save);
			AppsFlyer.Reset();
			GameStart.StartAndLogIn(_server, _save);
			Assert.StartsWith("31-72-", AppsFlyer.CustomerUserId);
			Assert.EndsWith("-" + Systems.Get<AccountSystem>().PlayerId, AppsFlyer.CustomerUserId);
			Assert.Contains(AppsFlyer.Calls, c => c.Key == "init");
		}

		[Fact]
		public void Audio_TheMusicPlaysAndEventsPlayTheirSounds_TheSettingsScreensTogglesMuteTheMixer_AlsoAtTheNextStart()
		{
			GameStart.StartAndLogIn(_server, _save);
			MusicManager music = UnityEngine.Object.FindObjectOfType<MusicManager>();
			Assert.NotNull(music.GetComponent<AudioSource>().clip);
			UnityEngine.Audio.AudioMixer mixer = Resources.Load<UnityEngine.Audio.AudioMixer>("MasterMixer");
			Assert.False(mixer.GetFloat("MusicVolume", out _));

			// The game menu's settings screen lists the music and sound toggles, both on; the player turns them off.
			Press(GameMenuButton(OpenGameMenu(), "Game settings"));
			SettingsTab settings = null;
			GameStart.RunUntil(() => (settings = Shown<SettingsTab>()) != null && settings.GetComponentsInChildren<SettingEntry>().Length == 3);
			ToggleButtonWidget Toggle(string text) => settings.GetComponentsInChildren<SettingEntry>()
				.Single(e => e.GetComponentInChildren<LabelWidget>().GetComponent<TMPro.TextMeshProUGUI>().text == text).GetComponentInChildren<ToggleButtonWidget>();
			Assert.True(Toggle("Music").CurrentValue && Toggle("Sound effects").CurrentValue);
			Press(Toggle("Music"));
			Press(Toggle("Sound effects"));
			Assert.True(mixer.GetFloat("MusicVolume", out float musicVolume) && musicVolume == -80f);
			Assert.True(mixer.GetFloat("UIVolume", out float uiVolume) && uiVolume == -80f);

			// The settings are saved: the next start comes up muted, until the music is turned on.
			Engine.Quit();
			GameStart.StartAndLogIn(_server, _save);
			mixer = Resources.Load<UnityEngine.Audio.AudioMixer>("MasterMixer");
			Assert.True(mixer.GetFloat("MusicVolume", out _) && mixer.GetFloat("SfxVolume", out _));
			Resources.Load<Setting>("MusicSetting").SetValue(true);
			Assert.False(mixer.GetFloat("MusicVolume", out _));
			Assert.True(mixer.GetFloat("SfxVolume", out _));

			// A construction the server starts plays its sound on the audio system's sources.
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetBuildingId(1) == 300101);
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(2, 300201));
			Func<AudioSource> sound = () => Systems.Get<DynamicAudioSystem>().GetComponentsInChildren<AudioSource>().FirstOrDefault(s => s.gameObject.name == "BuildingConstructed");
			GameStart.RunUntil(() => sound() != null);
			Assert.Equal("BuildingConstructed", sound().clip.name);
		}

		[Fact]
		public void Badge_TheAccountButtonOfCommandCenterLevelThreeShowsAnUnconfirmedEmail_UntilTheEmailIsConfirmed()
		{
			GameStart.FirstStart(_server, _save);
			GameServer.PlayerState player = _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
			_server.World.ChangeEmail(player, "badge@example.com");
			GameStart.StartAndLogIn(_server, _save);

			// The command center upgraded to level 3 at once with hard currency: the account helper spawns the HUD's account button.
			Func<BadgeWidget> badge = () => UnityEngine.Object.FindObjectOfType<AccountFloatingButton>()?.GetComponentInChildren<BadgeWidget>();
			UpgradeCommandCenter(3, true);
			GameStart.RunUntil(() => badge() != null);
			Assert.Equal("1", badge().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);

			// The confirmation link of the mail, as the console's cheat follows it; the server's notice takes the button off.
			CommandHandlers.Execute("Account-ConfirmEmail", out string _);
			GameStart.RunUntil(() => badge() == null);
			Assert.True(player.IsEmailConfirmed);
		}

		[Fact]
		public void Badge_AProspectingBadgeIsCheckedAgainWhenTheGameStateChanges()
		{
			GameStart.StartAndLogIn(_server, _save);
			var values = new List<int>();
			// As a badge spawner starts its copy of the config: its listeners, then its first value.
			var badge = UnityEngine.Object.Instantiate(ScriptableObject.CreateInstance<ProspectingFreeScanBadgeConfig>());
			badge.AddListeners();
			badge.Initialize(null, values.Add);
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
			badge.RemoveListeners();
			Assert.Equal(2, values.Count);
		}

		[Fact]
		public void Badges_TurnedOffAsTheTutorialDoes_AreOnAgainWhenTheCommandCenterReachesLevelTwo()
		{
			GameStart.StartAndLogIn(_server, _save);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetBuildingId(1) == 300101);
			IBadgeSystem badges = Systems.Get<IBadgeSystem>();
			EventsManager.SendEvent<PELSALIA.Millennium.Events.DisableUiBadgesEvent>(null);
			Assert.False(badges.AreBadgesEnabled);

			// The badge system's requirement: the command center at level 2, upgraded at once with hard currency.
			UpgradeCommandCenter(2, true);
			Assert.True(badges.AreBadgesEnabled);
		}

		[Fact]
		public void Vip_TheCityAndWorldMapHeadersVipButtonsOpenTheEventList()
		{
			GameStart.StartAndLogIn(_server, _save);
			WaitForHud();
			ElroRia.Millenium.GameMenu.Widgets.ScheduledEventsMainScreen events = null;
			EventsManager.AddListener<BeforeScreenActivateEvent>(e => events = e.Screen as ElroRia.Millenium.GameMenu.Widgets.ScheduledEventsMainScreen ?? events);
			foreach (Widget header in new Widget[] { Shown<HudHeader>(), Shown<ElroRia.Millenium.Hud.Widgets.HudHeaderWorldMap.HudHeaderWorldMap>() })
			{
				events = null;
				Press(header.transform.Find("Vip").GetComponentInChildren<ElroRia.Millenium.UI.Widgets.Buttons.TopHudButtonWidget>());
				GameStart.RunUntil(() => events != null && events.IsInitialized && events.GetComponentInChildren<ScheduledEventEntry>() != null);
				Press(events.GetComponentInLayoutSlot<ScreenTitleBarBase>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
			}
		}

		[Fact]
		public void Automation_TheConsoleRunsOneQuestsGuide_TheQuestBatchEachQuestsGuidesInTurn_AndTestQuestTheRecommendedQuestsGuide()
		{
			GameStart.StartAndLogIn(_server, _save);
			var guided = new List<string>();
			int notImplemented = 0;
			Action<GuideQuestEvent> onGuide = e => guided.Add(e.QuestLevelWodId + " " + e.GuidanceToFollow);
			Action<GuideNotImplementedEvent> onNotImplemented = e => notImplemented++;
			EventsManager.AddListener(onGuide);
			EventsManager.AddListener(onNotImplemented);
			try
			{
				Assert.True(CommandHandlers.Execute("GuidanceRun gather_food_2 Direct", out string refused), refused);
				Assert.Equal(new[] { "1002 Direct" }, guided);
				Assert.Equal(1, notImplemented);

				// The batch waits for each guide's end before the next one (its 18 guides take longer than one step on a loaded machine);
				// only the step-by-step guide is shipped, so each direct one ends as not implemented.
				guided.Clear();
				Assert.True(CommandHandlers.Execute("TestQuestBatch QuestBatch All Both", out refused), refused);
				var runner = UnityEngine.Object.FindObjectOfType<PELSALIA.Millennium.Automation.AutomatedGuideTestRunner>();
				GameStart.RunUntil(() => !runner.enabled, 30);
				Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1101, 1102, 1103, 1201, 1202 }.SelectMany(q => new[] { q + " Direct", q + " StepByStep" }), guided);
				Assert.Equal(10, notImplemented);

				// The recommended quests' runner guides the player's first recommended quest (oxygen, still first once the first is claimed).
				ClaimTheFirstQuest();
				guided.Clear();
				Assert.True(CommandHandlers.Execute("TestQuest Quest 1 Direct", out refused), refused);
				var questRunner = UnityEngine.Object.FindObjectOfType<PELSALIA.Millennium.Automation.AutomatedRecommendedQuestRunner>();
				GameStart.RunUntil(() => !questRunner.enabled);
				Assert.Equal(new[] { "1101 Direct" }, guided);
			}
			finally
			{
				EventsManager.RemoveListener(onGuide);
				EventsManager.RemoveListener(onNotImplemented);
			}
		}

		[Theory]
		[InlineData(2)]
		[InlineData(5)]
		public void RateUs_TheCommandCenterAtLevelSixShowsItsButton_ALowRatingAsksForFeedbackThatIsTracked_FiveStarsOpenTheStore_EitherOnce(int stars)
		{
			using (var tracking = new FormListener(SystemField("TrackingSystem", "_trackingServerUrl")))
			{
				GameStart.StartAndLogIn(_server, _save);
				Widget shown = null;
				Action<DialogOpened> onOpened = e => shown = e.Widget;
				EventsManager.AddListener(onOpened);
				// The HUD's floating boost button's icon: the beginner's march boost one while the beginner's boost runs, then the plain one.
				Func<string> boostIcon = () => UnityEngine.Object.FindObjectsOfType<HudFloatingActionButtonDefault>()
					.SingleOrDefault(b => b.SlotGuid == "hud-boost-button-slot" && b.IsInitialized)?.GetIconImage().sprite?.name;
				try
				{
					GameStart.RunUntil(() => boostIcon() == "march_boost");
					// The command center's timed upgrades to level 6: the HUD's rate-us button opens the dialog.
					UpgradeCommandCenter(6, false);
					// Level 6 ends the beginner's boost, as the warning said: the base level (stat 50) is the command center's level.
					GameStart.RunUntil(() => !Systems.Get<ElroRia.Millennium.Buffs.MillenniumBuffsSystem>().HasBeginnersBoost());
					Assert.Equal("boost", boostIcon());
					// The rig's level-up reward dialog, closed as the player does: the rate-us button waits for no screen or dialog open.
					GameStart.RunUntil(() => Shown<PELSALIA.Millennium.OneTimeRewardDialog>() != null);
					Press(Shown<PELSALIA.Millennium.OneTimeRewardDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
					Func<RateUsFloatingButton> button = () => UnityEngine.Object.FindObjectOfType<RateUsFloatingButton>();
					GameStart.RunUntil(() => button() != null);
					// At the next start it is there before any screen opens, the beginner's boost still ended.
					GameStart.StartAndLogIn(_server, _save);
					GameStart.RunUntil(() => button() != null && !Systems.Get<ElroRia.Millennium.Buffs.MillenniumBuffsSystem>().HasBeginnersBoost());
					Assert.Equal("boost", boostIcon());
					shown = null;
					Press(button());
					GameStart.RunUntil(() => shown != null);
					Widget rating = shown;
					Action<Widget> affirm = dialog => Press(dialog.GetComponentInChildren<DialogActionBar>().AffirmativeButton);

					// Five stars are the dialog's choice until the player taps another; fewer than four open the feedback dialog instead of the store.
					if (stars < 5)
						Press(rating.GetComponentInChildren<RateUsDialogContent>().GetComponentsInChildren<ExpandingButton>()[stars - 1]);
					shown = null;
					affirm(rating);
					if (stars < 4)
					{
						GameStart.RunUntil(() => shown is RateUsFeedbackDialog);
						Widget feedback = shown;
						feedback.GetComponentInChildren<UnityEngine.UI.InputField>().onEndEdit.Invoke("Too few units");
						affirm(feedback);
						Assert.Equal("Too few units", RunUntilPosted(tracking, f => f["Feedback_data"] != null)["Feedback_data"]);
						Assert.Empty(Engine.OpenedUrls);
					}
					else
						Assert.Equal("market://details?id=com.example.millennium", Assert.Single(Engine.OpenedUrls));
					// Rated once, the button is gone for good.
					GameStart.RunUntil(() => button() == null);
					bool rated = false;
					Systems.Get<SaveSystem>().Load("HasRatedApp", ref rated);
					Assert.True(rated);
				}
				finally
				{
					EventsManager.RemoveListener(onOpened);
				}
			}
		}

		/// <summary>Upgrades the command center level by level: at once with hard currency, or timed, the server's and the client's timers run out.</summary>
		private void UpgradeCommandCenter(int level, bool instant)
		{
			var buildings = Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>();
			GameServer.PlayerState player = _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
			for (int id = 300102; id <= 300100 + level; id++)
			{
				GameStart.RunUntil(() => buildings.GetMiningRigLevel() == id - 300101 && Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING") == null);
				// The city slot's tap opens its screen, whose upgrade button the player taps.
				EventsManager.SendEvent(new ElroRia.Millenium.Buildings.Events.OpenBuildingScreenEvent().Set(1));
				GameStart.RunUntil(() => Shown<BuildingUpgradeTab>() != null && Shown<BuildingUpgradeTab>().Visible);
				Press(Shown<BuildingUpgradeTab>().transform.Find(instant ? "Actions/Instant" : "Actions/Timed").GetComponentInChildren<DefaultButtonWidget>());
				if (id == 300106)
				{
					// Past level 5 the beginner's boost ends: the player confirms the warning.
					GameStart.RunUntil(() => Shown<WarningDialog>() != null);
					Press(Shown<WarningDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
				}
				ITask task = null;
				GameStart.RunUntil(() => instant || (task = Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING")) != null);
				if (task == null)
					continue;
				player.BuildingTasks[0].End = DateTime.UtcNow;
				task.SecondsLeft = 0;
			}
			GameStart.RunUntil(() => buildings.GetMiningRigLevel() == level);
		}

		/// <summary>Runs until the HUD loader of the scene the scenes loader loads has spawned its parts.</summary>
		private static void WaitForHud()
		{
			bool ready = false;
			Systems.Get<ReadySystem>().OnReady<HudLoader>(loader => ready = true);
			GameStart.RunUntil(() => ready);
		}


		/// <summary>The HUD footer's menu button opens the game menu.</summary>
		private static ElroRia.Millenium.GameMenu.Widgets.GameMenuScreen OpenGameMenu()
		{
			WaitForHud();
			Press(Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>().transform.Find("GameMenu").GetComponentInChildren<ExpandingButton>());
			ElroRia.Millenium.GameMenu.Widgets.GameMenuScreen menu = null;
			GameStart.RunUntil(() => (menu = Shown<ElroRia.Millenium.GameMenu.Widgets.GameMenuScreen>()) != null && menu.gameObject.activeInHierarchy);
			return menu;
		}

		private static DefaultButtonWidget GameMenuButton(ElroRia.Millenium.GameMenu.Widgets.GameMenuScreen menu, string text) =>
			menu.GetComponentsInChildren<DefaultButtonWidget>().Single(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text == text);

		/// <summary>A field of a system's component in the shipped Systems prefab.</summary>
		private static string SystemField(string child, string field)
		{
			using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(Start.Program.FindData(), "Resources", "Systems.prefab")), new JsonDocumentOptions { AllowTrailingCommas = true }))
			{
				foreach (JsonElement system in doc.RootElement.GetProperty("children").EnumerateArray())
				{
					if (system.GetProperty("name").GetString() == child)
						return system.GetProperty("components")[0].GetProperty("fields").GetProperty(field).GetString();
				}
			}
			throw new InvalidOperationException(child + " is not in Systems.prefab");
		}

		/// <summary>A field of a shipped data asset.</summary>
		private static string AssetField(string asset, string field)
		{
			string file = Directory.GetFiles(Start.Program.FindData(), asset + ".asset", SearchOption.AllDirectories).Single();
			using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
				return doc.RootElement.GetProperty(field).GetString();
		}

		private static NameValueCollection RunUntilPosted(FormListener listener, Func<NameValueCollection, bool> match)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (true)
			{
				NameValueCollection found = listener.Received.FirstOrDefault(match);
				if (found != null)
					return found;
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out waiting for a post");
				Engine.RunFrame(0.02f);
				Thread.Sleep(2);
			}
		}

		private static void RunFrames(int frames)
		{
			for (int i = 0; i < frames; i++)
				Engine.RunFrame(0.02f);
		}

		/// <summary>Receives the forms posted to a local address.</summary>
		private sealed class FormListener : IDisposable
		{
			private readonly HttpListener _listener = new HttpListener();

			public readonly ConcurrentQueue<NameValueCollection> Received = new ConcurrentQueue<NameValueCollection>();

			public FormListener(string url)
			{
				Assert.StartsWith("http://127.0.0.1:", url);
				_listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
				_listener.Start();
				new Thread(Serve) { IsBackground = true }.Start();
			}

			private void Serve()
			{
				try
				{
					while (true)
					{
						HttpListenerContext context = _listener.GetContext();
						using (var reader = new StreamReader(context.Request.InputStream))
							Received.Enqueue(System.Web.HttpUtility.ParseQueryString(reader.ReadToEnd()));
						context.Response.StatusCode = 200;
						context.Response.Close();
					}
				}
				catch (HttpListenerException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}

			public void Dispose()
			{
				_listener.Close();
			}
		}
	}
}
