using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ElroRia.Millenium.Quest.Widgets;
using ElroRia.Millenium.GameMenu.Widgets;
using ElroRia.Millenium.Mail.Widgets;
using System.Threading;
using Com.Elroria.Millennium.Protobuf.Account;
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.Network.Commands.Quest;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.PlayerBase.Events;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Millennium.Stats;
using Com.Elroria.Millennium.Protobuf.Missions;
using GameServer;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Server;
using UnityEngine;
using Xunit;
using static Millennium.Tests.GameStart;
using Object = UnityEngine.Object;

namespace Millennium.Tests
{
	/// <summary>
	/// Quests, the vault, daily missions and the profile: the game's own commands sent through the
	/// network system to the game-server stand-in on a free local port, as a logged-in player; the
	/// results are read from the events the commands raise.
	/// </summary>
	[Collection("Engine")]
	public class QuestsTests : IDisposable
	{
		private const int HardCurrency = 1;
		private const int TrackedStat = 10;
		private const int TimeSkip5Minutes = 3001;

		private readonly string _folder = Path.Combine(Path.GetTempPath(), "quests-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Server _server = GameStart.StartServer();
		private readonly PlayerState _player;
		private ISendCommand _network;

		public QuestsTests()
		{
			GameStart.Restart();
			Directory.CreateDirectory(Path.Combine(_folder, "Resources"));
			Engine.SetFolders(_folder, _folder, _folder);
			new GameObject("Updates").AddComponent<UpdatesSystem>();
			_player = _server.World.Register("device-quests", null, "secret", "en", "US");
			_network = StartNetwork(_server.Port);
			Assert.Equal(Statuses.Resolved, Send(new ChatTests.TokenLogin(_player.Id, _player.AuthenticationToken)).State);
		}

		public void Dispose()
		{
			GameStart.Restart();
			_server.Stop();
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void QuestBook_TheDoneQuestIsClaimedFromItsEntry_TheRewardAndTheNextQuestShow()
		{
			PlayerState player = StartGame();
			player.Stats[TrackedStat] = 150;
			QuestBaseQuestHandler book = Systems.Get<QuestsSystem>().BaseQuestHandler;
			Raise<QuestsUpdatedEvent>(new QueryQuestEvent().Set(false));
			Assert.Equal(new object[] { true, 100 }, new object[] { book.IsQuestCompleted(1001), book.GetBaseQuestCurrentProgress(1001) });

			// The HUD footer's quest button opens the quest book; its base quest entry opens the quest
			// screen listing the done quest; its entry's complete button claims it.
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>() != null);
			// Its badge counts the done quests, this one until it is claimed and the daily quest the same stat completed.
			Func<string> badge = () => Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>().transform.Find("Quest").GetComponentInChildren<BadgeWidget>()?.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
			GameStart.RunUntil(() => badge() == "2");
			Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>().transform.Find("Quest").GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.RunUntil(() => Object.FindObjectsOfType<QuestbookEntry>().Length == 4);
			Press(Object.FindObjectsOfType<QuestbookEntry>().Single(e => e.Model.QuestType == QuestType.BaseQuest).GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<BaseQuestEntry>() != null);
			BaseQuestEntry done = Object.FindObjectsOfType<BaseQuestEntry>().Single(e => e.Model.BaseQuestId == 1001);
			Assert.Equal(new[] { "Details", "Collect" }, new[] { "Details", "Complete" }.Select(slot => ButtonText(SlotButton(done, slot))).ToArray());
			done.transform.Find("Complete").GetComponentInChildren<DefaultButtonWidget>().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.Notifications.Widgets.GenericNotificationWidget>()?.transform.Find("Header").GetComponent<TMPro.TextMeshProUGUI>().text == "Quest reward collected");
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().GetResourceModelByStatId(HardCurrency).CurrentValue == 150);
			GameStart.RunUntil(() => book.GetBaseQuestCurrentProgress(1002) == 150);
			GameStart.RunUntil(() => badge() == "1");
			// The list rebuilt without its Done category: no row, the done one's reused too, offers Collect.
			Func<BaseQuestEntry[]> rows = () => Object.FindObjectsOfType<BaseQuestEntry>().Where(e => e.gameObject.activeInHierarchy).ToArray();
			GameStart.RunUntil(() => rows().Select(e => e.Model.BaseQuestId).OrderBy(id => id).SequenceEqual(new[] { 1002, 1101, 1201 }));
			Assert.All(rows(), e => Assert.False(e.transform.Find("Complete").gameObject.activeSelf));
			// A food pack used moves it at once.
			player.AddConsumables(3002, 1);
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Consumables.Events.ActivateConsumablesEvent().Set(new Dictionary<int, int> { { 3002, 1 } }));
			GameStart.RunUntil(() => book.GetBaseQuestCurrentProgress(1002) == 1150);

			// The next quest shows at once, under Economy beside the one in progress, without the Complete
			// button of done quests; its Details opens its details and rewards.
			BaseQuestEntry next = null;
			GameStart.RunUntil(() => (next = Object.FindObjectsOfType<BaseQuestEntry>().FirstOrDefault(e => e.Model.BaseQuestId == 1002 && e.gameObject.activeInHierarchy)) != null);
			Assert.False(next.transform.Find("Complete").gameObject.activeSelf);
			Press(next.transform.Find("Details").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<QuestDetailsScreen>()?.GetComponentInChildren<ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.CostsAndBenefitsRewardEntry>() != null);
			Assert.Superset(new HashSet<string> { "Gather metal", "1,150/6,000", "Go", "Rewards", "Gems", "100" },
				Shown<QuestDetailsScreen>().GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToHashSet());

			// The oxygen quest, done by an oxygen pack and claimed after the metal one: its next level shows too.
			player.AddConsumables(3011, 1);
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Consumables.Events.ActivateConsumablesEvent().Set(new Dictionary<int, int> { { 3011, 1 } }));
			BaseQuestEntry oxygen = null;
			GameStart.RunUntil(() => (oxygen = Object.FindObjectsOfType<BaseQuestEntry>().FirstOrDefault(e => e.Model.BaseQuestId == 1101 && e.transform.Find("Complete").gameObject.activeSelf)) != null);
			Press(SlotButton(oxygen, "Complete"));
			GameStart.RunUntil(() => Object.FindObjectsOfType<BaseQuestEntry>().Any(e => e.Model.BaseQuestId == 1102 && e.gameObject.activeInHierarchy));
		}

		[Fact]
		public void QuestBook_AfterTheServerRefusedAClaim_TheDoneQuestIsStillClaimed()
		{
			PlayerState player = StartGame();
			player.Stats[TrackedStat] = 150;
			QuestBaseQuestHandler book = Systems.Get<QuestsSystem>().BaseQuestHandler;
			Raise<QuestsUpdatedEvent>(new QueryQuestEvent().Set(false));
			// The oxygen quest, not done, is refused with the error dialog; the done metal quest is claimed next.
			RunUntilEvent<ElroRia.Millenium.UI.Events.Dialog.OpenErrorDialog>(() => book.SendFinishQuestEvent(1101));
			Raise<ServerQuestFinishedEvent>(() => book.SendFinishQuestEvent(1001));
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 150);
		}

		[Fact]
		public void QuestBook_ItsDailyQuestEntryOpensTheDailyQuests_WhoseTaskIsClaimed_ThenTheLootBoxOpened()
		{
			PlayerState player = StartGame();
			player.Stats[11] = 3;
			Raise<QuestsUpdatedEvent>(new QueryQuestEvent().Set(false));

			// The footer's quest button opens the quest book; the daily quests' entry their screen.
			EventsManager.SendEvent(new OpenScreen().Set("QuestbookScreen", null, -1));
			GameStart.RunUntil(() => Object.FindObjectsOfType<QuestbookEntry>().Length == 4);
			Press(Object.FindObjectsOfType<QuestbookEntry>().Single(e => e.Model.QuestType == QuestType.DailyQuest).GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<DailyQuestScreen>() != null && Shown<DailyQuestTask>() != null);
			Assert.Equal(new[] { "Oxygen stock", "10" }, new[] { "Title", "HardCurrency" }.Select(slot => Text(Shown<DailyQuestTask>().transform.Find(slot).GetComponentInChildren<LabelWidget>())).ToArray());

			// The done task's claim button, then the progress bar's loot box.
			Raise<ServerQuestFinishedEvent>(() => Press(Shown<DailyQuestTask>().transform.Find("Collect").GetComponentInChildren<DefaultButtonWidget>()));
			Raise<QuestsUpdatedEvent>(new QueryQuestEvent().Set(false));
			DefaultButtonWidget lootBox = null;
			GameStart.RunUntil(() => (lootBox = Shown<DailyQuestProgressContent>()?.transform.Find("Collect").GetComponentInChildren<DefaultButtonWidget>()) != null);
			Assert.True(lootBox.Visible);
			DailyQuestLootboxCollectedEvent opened = Raise<DailyQuestLootboxCollectedEvent>(() => Press(lootBox));
			Assert.Equal(25, opened.ConsumableList.Find(q => q.WodId == HardCurrency).Amount);
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 135);
		}

		[Fact]
		public void DailyMission_IsStartedSkippedWithHardCurrencyAndCollectedFromItsEntry()
		{
			StartGame();
			QuestMissionsHandler missions = Systems.Get<QuestsSystem>().QuestMissionsHandler;
			Raise<ServerMissionsUpdatedEvent>(new MissionsQueryEvent().Set(MissionType.Daily));
			long id = missions.GetMissionsByType(MissionType.Daily)[0].Id;

			// The entry's start button, the task's hard-currency skip, the entry's collect button.
			Raise<ServerStartedMissionQueryEvent>(new StartMissionQueryEvent().Set(id));
			Assert.Single(missions.GetMissionsByTypeAndState(MissionType.Daily, MissionState.Started));
			Raise<ServerMissionTimeSkippedEvent>(new MissionTimeSkipEvent().Set(id, null, true, false));
			// The finished mission's completion, which the skip sends, is taken.
			Assert.Equal(Statuses.Resolved, Send(new CompleteMissionCommand(id)).State);
			// The best mission comes first: half an hour left costs six 5-minute skips, 60 of the
			// new player's 100, and it pays 15.
			Raise<ServerCollectedMissionEvent>(new CollectMissionEvent().Set(id));
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 55);
			Assert.Empty(missions.GetMissionsByTypeAndState(MissionType.Daily, MissionState.Started));
		}

		[Fact]
		public void DailyMission_ItsStartSchedulesTheDeviceReminder_NamingItsQualityAsTheNoticeDoes()
		{
			PushNotifications.NativeNotifications.Reset();
			StartGame();
			Raise<ServerMissionsUpdatedEvent>(new MissionsQueryEvent().Set(MissionType.Daily));
			long id = Systems.Get<QuestsSystem>().QuestMissionsHandler.GetMissionsByType(MissionType.Daily)[0].Id;
			Raise<ServerStartedMissionQueryEvent>(new StartMissionQueryEvent().Set(id));
			Assert.Equal("Your Rich daily mission is finished", PushNotifications.NativeNotifications.Scheduled[(int)ElroRia.Moonshots.Millenium.Notifications.LocalNotificationType.DAILYMISSION].Message);
		}

		[Fact]
		public void Missions_AQuerySchedulesTheAllianceRefreshReminderUnderItsOwnType_NotTheFinishReminders()
		{
			PushNotifications.NativeNotifications.Reset();
			StartGame();
			Raise<ServerMissionsUpdatedEvent>(new MissionsQueryEvent().Set(MissionType.Daily));
			Assert.Equal("New alliance missions are available", PushNotifications.NativeNotifications.Scheduled[(int)ElroRia.Moonshots.Millenium.Notifications.LocalNotificationType.ALLIANCEMISSIONREFRESH].Message);
			Assert.False(PushNotifications.NativeNotifications.Scheduled.ContainsKey((int)ElroRia.Moonshots.Millenium.Notifications.LocalNotificationType.ALLIANCEMISSION));
		}

		[Fact]
		public void DailyMission_TheRunningMissionIsATask_WhichATimeSkipBoughtOnItsScreenShortens()
		{
			PlayerState player = StartGame();
			QuestMissionsHandler missions = Systems.Get<QuestsSystem>().QuestMissionsHandler;
			Raise<ServerMissionsUpdatedEvent>(new MissionsQueryEvent().Set(MissionType.Daily));
			long id = missions.GetMissionsByType(MissionType.Daily)[0].Id;
			Raise<ServerStartedMissionQueryEvent>(new StartMissionQueryEvent().Set(id));
			player.Stats[HardCurrency] = 10;
			Raise<ServerStatsUpdatedEvent>(new PlayerStatsRequestEvent());

			// The started mission is the task system's daily-mission task; its speed-up opens the
			// time-skip screen, which lists the store's 5-minute skip: picked, bought for 10 and used.
			MissionTask task = (MissionTask)Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("DAILYMISSION");
			Assert.Equal(id, task.UniqueIdPerType);
			long before = task.SecondsLeft;
			task.DoTaskSpeedupAction();
			GameStart.RunUntil(() => Shown<ConsumableUseTimeSkipScreen>() != null && Shown<ConsumableEntry>() != null);
			ConsumableEntry skip = Object.FindObjectsOfType<ConsumableEntry>().Single(e => e.Model.ConsumableId == TimeSkip5Minutes);
			skip.transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			DefaultButtonWidget use = Shown<ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>();
			Assert.True(use.Interactable);
			Shown<SliderWithInputField>().OnEndEdit("1");
			Raise<ServerMissionTimeSkippedEvent>(() => use.GetComponent<UnityEngine.UI.Button>().onClick.Invoke());
			Assert.Equal(0, player.StatValue(HardCurrency));
			GameStart.RunUntil(() => Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("DAILYMISSION").SecondsLeft <= before - 300);
		}

		[Fact]
		public void DailyMissionScreen_TheEntrysButtonStartsItsMission_AndCollectsItOnceDone()
		{
			PlayerState player = StartGame();
			QuestMissionsHandler missions = Systems.Get<QuestsSystem>().QuestMissionsHandler;
			Raise<ServerMissionsUpdatedEvent>(new MissionsQueryEvent().Set(MissionType.Daily));
			long id = missions.GetMissionsByType(MissionType.Daily)[0].Id;

			EventsManager.SendEvent(new OpenScreen().Set("DailyMissionScreen", new ScreenParameters()));
			GameStart.RunUntil(() => Shown<DailyMissionScreen>() != null && Shown<MissionAccordionEntry>() != null);
			MissionAccordionEntry entry = Object.FindObjectsOfType<MissionAccordionEntry>().Single(e => e.Model.MissionData.Id == id);
			DefaultButtonWidget action = ActionButton(entry);
			Raise<ServerStartedMissionQueryEvent>(() => Press(action));
			Assert.Single(missions.GetMissionsByTypeAndState(MissionType.Daily, MissionState.Started));
			Assert.Equal("Daily mission", Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("DAILYMISSION").Name);
			// The running mission's speed-up button and the screen's refresh button read what they do.
			Assert.Equal("Speed up", ButtonText(SlotButton(Object.FindObjectsOfType<MissionAccordionEntry>().Single(e => e.Model.MissionData.Id == id), "SpeedUp")));
			Assert.Equal("Refresh", ButtonText(SlotButton(Shown<DailyMissionScreen>(), "Refresh")));

			// Its time run out, the same entry's button collects its 15.
			player.DailyMissions.Find(m => m.Id == id).FinishesAt = DateTime.UtcNow;
			Raise<ServerMissionsUpdatedEvent>(new MissionsQueryEvent().Set(MissionType.Daily));
			entry = Object.FindObjectsOfType<MissionAccordionEntry>().Single(e => e.Model.MissionData.Id == id);
			Assert.Equal(MissionState.Finished, entry.Model.MissionData.State);
			Raise<ServerCollectedMissionEvent>(() => Press(ActionButton(entry)));
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 115);

			// The screen's refresh button opens the refresh item's dialog, whose buy button buys
			// one for 20 and uses it: the open missions are offered anew.
			Press(SlotButton(Shown<DailyMissionScreen>(), "Refresh"));
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog>() != null);
			Raise<ServerRefreshedMissionsQueryEvent>(() => Press(Shown<ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton));
			Assert.DoesNotContain(missions.GetMissionsByType(MissionType.Daily), m => m.Id == id);
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 95);
		}

		[Fact]
		public void AllianceMissionScreen_TheQuestBooksAllianceEntryOpensIt_AMemberStartsFinishesAndCollectsAMission()
		{
			PlayerState player = StartGame();
			AllianceState alliance = _server.World.CreateAlliance(_player, "Wardens", "WRD", "", 7001, 1);
			AllianceHandlers.Invite(_server, alliance, player);
			EventsManager.SendEvent(new JoinAllianceEvent().Set(alliance.Id));
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Alliance.AllianceSystem>().AllianceId > 0);

			// The quest book's alliance missions entry asks for them and opens their screen.
			EventsManager.SendEvent(new OpenScreen().Set("QuestbookScreen", null, -1));
			GameStart.RunUntil(() => Object.FindObjectsOfType<QuestbookEntry>().Length == 4);
			Press(Object.FindObjectsOfType<QuestbookEntry>().Single(e => e.Model.QuestType == QuestType.AllianceMissions).GetComponentInChildren<DefaultButtonWidget>());
			MissionAccordionEntry entry = null;
			GameStart.RunUntil(() => Shown<DailyMissionScreen>() != null && (entry = Object.FindObjectsOfType<MissionAccordionEntry>().FirstOrDefault()) != null);
			Assert.All(Object.FindObjectsOfType<MissionAccordionEntry>(), e => Assert.Equal(MissionType.Alliance, e.Model.MissionData.Type));
			long id = entry.Model.MissionData.Id;
			Assert.Equal("Refresh", ButtonText(SlotButton(Shown<DailyMissionScreen>(), "Refresh")));
			Raise<ServerStartedMissionQueryEvent>(() => Press(ActionButton(entry)));
			// Its speed-up button, which reads so, opens the time-skip screen, which names it; the screen's back button closes it.
			DefaultButtonWidget speedUp = SlotButton(Object.FindObjectsOfType<MissionAccordionEntry>().Single(e => e.Model.MissionData.Id == id), "SpeedUp");
			Assert.Equal("Speed up", ButtonText(speedUp));
			Press(speedUp);
			GameStart.RunUntil(() => Shown<ConsumableUseTimeSkipScreen>()?.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.transform.parent.name == "Title" && t.text == "Alliance mission") == true);
			Press(Shown<ConsumableUseTimeSkipScreen>().GetComponentInLayoutSlot<ScreenTitleBarBase>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));

			// Its time run out, the same entry's button collects its reward.
			double before = player.StatValue(HardCurrency);
			player.DailyMissions.Find(m => m.Id == id).FinishesAt = DateTime.UtcNow;
			Raise<ServerMissionsUpdatedEvent>(new MissionsQueryEvent().Set(MissionType.Alliance));
			entry = Object.FindObjectsOfType<MissionAccordionEntry>().Single(e => e.Model.MissionData.Id == id);
			Assert.Equal(MissionState.Finished, entry.Model.MissionData.State);
			// The quest book's entry counts it done until it is collected.
			Func<string> badge = () => Object.FindObjectOfType<QuestbookMissionEntry>().GetComponentInChildren<BadgeWidget>()?.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
			GameStart.RunUntil(() => badge() == "1");
			long reward = entry.Model.MissionData.RewardList[0].Amount;
			Raise<ServerCollectedMissionEvent>(() => Press(ActionButton(entry)));
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == before + reward);
			GameStart.RunUntil(() => badge() == null);
			// The quest book's entry, its mission done, hides its progress bar.
			GameStart.RunUntil(() => Object.FindObjectOfType<QuestbookMissionEntry>().GetComponentInChildren<ElroRia.Millenium.UI.Widgets.ProgressBars.TaskProgressBar>(true)?.Visible == false);
			// The screen's refresh button opens the refresh item's dialog, whose texts fit alliance missions as well as daily ones.
			Press(SlotButton(Shown<DailyMissionScreen>(), "Refresh"));
			ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog dialog = null;
			GameStart.RunUntil(() => (dialog = Shown<ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog>())?.IsInitialized == true);
			Assert.Equal(new[] { "New missions", "Offers new missions at once in place of the ones not started." },
				new[] { "Title", "Description" }.Select(slot => Text(dialog.GetComponentsInChildren<Transform>().First(t => t.name == slot).GetComponentInChildren<LabelWidget>())));

			// Another, started and finished while the player is away, counts on the entry after the next login (the base's started missions).
			entry = Object.FindObjectsOfType<MissionAccordionEntry>().First(e => e.Model.MissionData.State == MissionState.Open);
			Raise<ServerStartedMissionQueryEvent>(() => Press(ActionButton(entry)));
			player.DailyMissions.Find(m => m.Id == entry.Model.MissionData.Id).FinishesAt = DateTime.UtcNow;
			GameStart.Restart();
			StartGame();
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>() != null);
			Shown<ElroRia.Millenium.Hud.Widgets.HudFooter.HudFooter>().transform.Find("Quest").GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.RunUntil(() => Object.FindObjectOfType<QuestbookMissionEntry>() != null && badge() == "1");
		}

		[Fact]
		public void VaultInvestmentScreen_ItsButtonInvests_AndOnceTheTimeHasRunCollectsWithInterest()
		{
			_server.World.QuestRules.FindVaultOption(1, InvestmentOption.OPTION_1).Seconds = 1;
			PlayerState player = StartGame();
			GameStart.RunUntil(() => Systems.Get<VaultSystem>().CurrentVaultLevel == 1);

			// The vault building's tap opens the vault screen; its tab's first option opens its
			// screen, its terms and slider (at the minimum of 10); its button invests it.
			EventsManager.SendEvent(new OpenScreen().Set("VaultScreen", new ScreenWithTabsParameters()));
			VaultInvestmentTabEntry option = null;
			GameStart.RunUntil(() => (option = Object.FindObjectsOfType<VaultInvestmentTabEntry>().FirstOrDefault(e => e.Model.Id == (int)InvestmentOption.OPTION_1)) != null);
			Assert.Contains("3 d", Object.FindObjectsOfType<VaultInvestmentTabEntry>().SelectMany(e => e.GetComponentsInChildren<LabelWidget>()).Select(Text));
			// Each option's button, which opens its screen whatever its state, reads so.
			Assert.All(Object.FindObjectsOfType<VaultInvestmentTabEntry>(), e => Assert.Equal("Open", ButtonText(e.GetComponentInChildren<DefaultButtonWidget>())));
			Press(option.GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<VaultInvestmentScreen>()?.GetComponentInChildren<VaultInvestmentScreenSliderContent>() != null);
			Func<string[]> texts = () => Shown<VaultInvestmentScreen>().GetComponentsInChildren<LabelWidget>().Select(Text).ToArray();
			Assert.Superset(new HashSet<string> { "+10%", "10 credits", "1,000 credits", "11", "Credits left: 90" }, texts().ToHashSet());
			DefaultButtonWidget button = Shown<VaultInvestmentScreen>().GetComponentsInChildren<DefaultButtonWidget>().Last();
			Raise<VaultStartedInvestmentEvent>(() => Press(button));
			Assert.Equal(90, player.StatValue(HardCurrency));
			Assert.Contains("11 credits", texts());

			// Its time run, the same button collects 10 and the interest of 10%.
			GameStart.RunUntil(() => Systems.Get<VaultSystem>().GetInvestmentState(InvestmentOption.OPTION_1) == InvestmentState.Completed);
			Raise<VaultCollectedInvestmentEvent>(() => Press(button));
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 101);
			// An amount typed above the 101 held is capped at it.
			GameStart.RunUntil(() => texts().Contains("Credits left: 91"));
			UnityEngine.UI.InputField amount = Shown<VaultInvestmentScreen>().GetComponentInChildren<VaultInvestmentScreenSliderContent>().GetComponentInChildren<UnityEngine.UI.InputField>();
			amount.text = "500";
			amount.onEndEdit.Invoke("500");
			Assert.Contains("Credits left: 0", texts());

			// With less than the 3-day option's minimum (100), its screen tells why.
			Action<double> holdAndReopenTheThreeDayOption = credits =>
			{
				player.Stats[HardCurrency] = credits;
				Raise<ServerStatsUpdatedEvent>(new PlayerStatsRequestEvent());
				Press(Shown<VaultInvestmentScreen>().GetComponentInLayoutSlot<ScreenTitleBarBase>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
				GameStart.RunUntil(() => Shown<VaultInvestmentScreen>() == null);
				Press(Object.FindObjectsOfType<VaultInvestmentTabEntry>().Single(e => e.Model.Id == (int)InvestmentOption.OPTION_2).GetComponentInChildren<DefaultButtonWidget>());
				GameStart.RunUntil(() => Shown<VaultInvestmentScreen>()?.Model.InvestmentOption == InvestmentOption.OPTION_2);
			};
			holdAndReopenTheThreeDayOption(50);
			Assert.Contains("You hold fewer credits than this investment's minimum. Get more in the shop.", texts());

			// With its minimum held, it runs its 3 days; in French its time reads its days in "j".
			holdAndReopenTheThreeDayOption(100);
			Raise<VaultStartedInvestmentEvent>(() => Press(Shown<VaultInvestmentScreen>().GetComponentsInChildren<DefaultButtonWidget>().Last()));
			Systems.Get<LocalizationSystem>().SetLanguage("fr-FR");
			GameStart.RunUntil(() => texts().Any(t => t.StartsWith("2j 23:59:")));
		}

		[Fact]
		public void Vault_AWithdrawnInvestmentTakesItsReadyReminderOffTheDevice()
		{
			PushNotifications.NativeNotifications.Reset();
			StartGame();
			GameStart.RunUntil(() => Systems.Get<VaultSystem>().CurrentVaultLevel == 1);
			int vault = (int)ElroRia.Moonshots.Millenium.Notifications.LocalNotificationType.VAULT;
			Raise<VaultStartedInvestmentEvent>(new VaultStartInvestmentEvent().Set(10, InvestmentOption.OPTION_1));
			Assert.True(PushNotifications.NativeNotifications.Scheduled.ContainsKey(vault));
			Raise<VaultWithdrawnInvestmentEvent>(new VaultWithdrawInvestmentEvent());
			Assert.False(PushNotifications.NativeNotifications.Scheduled.ContainsKey(vault));
		}

		[Fact]
		public void SpecialChest_TheReadyChestsButtonOpensItsDialog_WhoseButtonCollectsIt()
		{
			_server.World.QuestRules.SpecialChests[0].Seconds = 0;
			PlayerState player = StartGame();
			// The manager (loaded after the login) asks for the chests; the ready one gets its
			// button in the HUD, which opens its dialog.
			ChestButton chest = null;
			GameStart.RunUntil(() => Shown<HudFloatingAction>() != null && (chest = Shown<HudFloatingAction>().transform.Find("Chest").GetComponentInChildren<ChestButton>()) != null && chest.IsInitialized);
			Press(chest);

			// The end of its intro animation (the clip's event) shows its collect button; the
			// collect's outro closes it.
			DialogActionBar actions = null;
			GameStart.RunUntil(() => (actions = Shown<SpecialChestDialog>()?.GetComponentInChildren<DialogActionBar>()) != null);
			Raise<ServerStatsUpdatedEvent>(() => Press(actions.AffirmativeButton));
			Assert.Equal(120, player.Stats[HardCurrency]);
			GameStart.RunUntil(() => Shown<SpecialChestDialog>() == null);
		}

		[Fact]
		public void MtfSeasonEnd_ThePlayersAndItsAlliancesPlacesAndRewardsShowInTheSeasonsRewardDialogs()
		{
			PlayerState player = StartGame();
			_server.World.CreateAlliance(player, "Wardens", "WRD", "", 7001, 1);
			player.MtfPoints = 40;
			double before = player.StatValue(HardCurrency);
			// Seasons of 2 seconds from now, numbered from now: the running one (1) ends at once; the player and its alliance are first.
			_server.World.QuestRules.CyclesStart = _server.World.QuestRules.SeasonsNumberedFrom = DateTime.UtcNow;
			_server.World.QuestRules.MtfSeasonSeconds = 2;
			// Each dialog shown (one after the other) is read, then closed by its button.
			List<string> shown = new List<string>();
			GameStart.RunUntil(() =>
			{
				MtfRewardDialog dialog = Object.FindObjectsOfType<MtfRewardDialog>().FirstOrDefault(d => d.IsInitialized && d.gameObject.activeInHierarchy);
				string rewards = dialog == null ? null : string.Join(" ", dialog.GetComponentsInChildren<ElroRia.Millenium.Mail.Widgets.MailDetailsItemListWithHeaderEntry>().Select(e => e.Model.ConsumableWodId + "x" + e.Model.RewardAmount).OrderBy(t => t));
				if (rewards != null && !shown.Contains(rewards))
				{
					Assert.Contains(dialog.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text.StartsWith("Season 1 has ended.") && t.text.EndsWith("Rank 1 with 40 points"));
					shown.Add(rewards);
					Press(dialog.GetComponentInChildren<DialogActionBar>().AffirmativeButton);
				}
				return shown.Count == 2;
			});
			// The first place's rewards of each: food packs and gems.
			Assert.Equal(new[] { "1x100 3002x2", "1x50 3002x3" }, shown.OrderBy(t => t));
			Assert.Equal(before + 150, player.StatValue(HardCurrency));
			Assert.Equal(0, player.MtfPoints);
		}

		[Fact]
		public void MtfEventScreen_EntryOpensTheGoalsFromTheBalancing_WhoseRankingButtonShowsTheSeasonsRankingBestFirst()
		{
			_server.World.QuestRules.MtfSeason = new QuestRules.ScheduledEvent { Id = 7, Start = DateTime.UtcNow.AddHours(-1), SecondsDuration = 86400 };
			_player.MtfPoints = 300;
			PlayerState player = StartGame();
			// Without points the player is unranked, as the ranking leaves them out.
			GameStart.RunUntil(() => Systems.Get<MtfSystem>().CurrentSeason != null);
			Assert.Equal(0, Systems.Get<MtfSystem>().CurrentSeason.PlayerRanking.Position);
			player.MtfPoints = 40;
			_server.World.CreateAlliance(player, "Wardens", "WRD", "", 7001, 1);
			// The login's season query may have been answered before the points; the event screen asks again.
			EventsManager.SendEvent(new GetCurrentMtfSeasonScoreEvent());
			GameStart.RunUntil(() => Systems.Get<MtfSystem>().RegionalPoints == 40);

			// The HUD's season button opens the event screen: the regional event with the player's place;
			// its entry's button opens the goals: the first set of milestones from the balancing, none reached yet.
			HudFloatingActionButtonDefault season = null;
			GameStart.RunUntil(() => Shown<HudFloatingAction>() != null && (season = Shown<HudFloatingAction>().transform.Find("Mtf").GetComponentInChildren<HudFloatingActionButtonDefault>()) != null && season.IsInitialized);
			Press(season);
			MtfEventEntry regional = null;
			GameStart.RunUntil(() => (regional = Object.FindObjectsOfType<MtfEventEntry>().FirstOrDefault(e => e.IsInitialized && Text(e.transform.Find("Rank").GetComponentInChildren<LabelWidget>()) == "Rank 2")) != null);
			Assert.Equal("40 points", Text(regional.transform.Find("Points").GetComponentInChildren<LabelWidget>()));
			// The player's alliance is the only one with points: first.
			GameStart.RunUntil(() => Object.FindObjectsOfType<MtfEventEntry>().Any(e => e.IsInitialized && Text(e.transform.Find("Rank").GetComponentInChildren<LabelWidget>()) == "Rank 1"));
			Press(regional.transform.Find("Event").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<MtfShippingGoalsTab>() != null);
			Assert.Equal(new[] { "100 points", "250 points", "600 points" },
				Object.FindObjectsOfType<MtfShippingSet>().Select(s => Text(s.GetComponentInChildren<LabelWidget>())).ToArray());
			Assert.Equal(new[] { "x1", "x2", "x3" }, Object.FindObjectsOfType<MailDetailsItemListWithHeaderEntry>()
				.Select(e => Text(e.transform.Find("Amount").GetComponentInChildren<LabelWidget>())).ToArray());
			// Its leaderboard button.
			Press(Shown<MtfShippingGoalsTab>().transform.Find("Ranking").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Object.FindObjectsOfType<MtfRankingEntry>().Length == 2);
			Assert.Equal(new[] { "1", _player.Name, "300", "2", player.Name, "40" },
				Object.FindObjectsOfType<MtfRankingEntry>().SelectMany(e => e.GetComponentsInChildren<LabelWidget>()).Select(Text).ToArray());
			Assert.Equal("Rank 2", Text(Shown<MtfScreenHeader>().transform.Find("Rank").GetComponentInChildren<LabelWidget>()));

			// Past the last milestone (600) the goals, opened again, stop at it: the same three sets, every one reached.
			player.MtfPoints = 700;
			EventsManager.SendEvent(new GetCurrentMtfSeasonScoreEvent());
			GameStart.RunUntil(() => Systems.Get<MtfSystem>().RegionalPoints == 700);
			foreach (MtfScreen screen in Object.FindObjectsOfType<MtfScreen>())
				Press(screen.GetComponentInLayoutSlot<ScreenTitleBarBase>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
			GameStart.RunUntil(() => Shown<MtfShippingGoalsTab>() == null);
			Press(regional.transform.Find("Event").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<MtfShippingGoalsTab>() != null);
			Assert.Equal(new[] { "100 points", "250 points", "600 points" },
				Object.FindObjectsOfType<MtfShippingSet>().Select(s => Text(s.GetComponentInChildren<LabelWidget>())).ToArray());
			// Each set's reward row shows the reached mark.
			Assert.Equal(new[] { "check_mark", "check_mark", "check_mark" }, Object.FindObjectsOfType<MailDetailsItemListWithHeaderEntry>()
				.Select(e => e.transform.Find("Status").GetComponentInChildren<ImageWidget>()?.Model.SpriteId).ToArray());
			// Its season bar shows that last set full, each marker reached (none drawn as the next one).
			MtfMilestoneProgress bar = Shown<MtfShippingGoalsTab>().GetComponentInChildren<MtfMilestoneProgress>();
			Assert.Equal(("Solo - Set 1", 0.9f), (bar.Title.text, bar.Progress.normalizedValue));
			Assert.Equal(new[] { "100", "250", "600" }, bar.GetComponentsInChildren<MtfScoreIndicator>().Select(i => i.Text.text).ToArray());
			Assert.All(bar.GetComponentsInChildren<MtfScoreIndicator>(), i => Assert.Equal(2f, i.Diamond.transform.localScale.x));

			// The alliance's leaderboard (its goals' ranking button) lists the alliance by its members' points; a delivery's
			// report asks for the rankings again, and the leaderboard shows the alliance's new points.
			foreach (MtfScreen screen in Object.FindObjectsOfType<MtfScreen>())
				Press(screen.GetComponentInLayoutSlot<ScreenTitleBarBase>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
			GameStart.RunUntil(() => Shown<MtfShippingGoalsTab>() == null);
			Systems.Get<MtfSystem>().ViewMtfLeaderboard(MtfSeasonType.Alliance);
			Func<string[]> ranking = () => Object.FindObjectsOfType<MtfRankingEntry>().SelectMany(e => e.GetComponentsInChildren<LabelWidget>()).Select(Text).ToArray();
			GameStart.RunUntil(() => ranking().SequenceEqual(new[] { "1", "Wardens", "700" }));
			player.MtfPoints = 750;
			EventsManager.SendEvent<MtfRankingsUpdateNecessaryEvent>(null);
			GameStart.RunUntil(() => ranking().SequenceEqual(new[] { "1", "Wardens", "750" }));
		}

		[Fact]
		public void EventsButton_TheHelpersFirstSessionQuery_IsAnsweredFromTheRigLevelAndTheFirstTimeTheServerKeeps()
		{
			PlayerState player = StartGame();
			// The helper belongs to the scene the loader loads after the login (its Start asks the server).
			GameStart.RunUntil(() => Systems.Get<ScheduledEventsSystem>().Helper != null);
			ScheduledEventsHelper helper = Systems.Get<ScheduledEventsSystem>().Helper;
			// The base's buildings come; their update makes the helper ask: the rig at level 1 is under 2.
			Raise<ServerBuildingsUpdatedEvent>(new PlayerBaseQueryEvent());
			Assert.Equal(-1, Raise<ServerScheduledEventsFirstSessionQueryResponseEvent>(new PlayerBaseQueryEvent()).SecondsSinceEventButtonActivation);
			Assert.False(helper.ShouldShowEventButton());

			// The command center (the rig) reaches level 2: on from now, and shown.
			player.Buildings[1] = 300102;
			EventsManager.SendEvent(new PlayerBaseQueryEvent());
			GameStart.RunUntil(() => helper.ShouldShowEventButton());
			Assert.InRange((long)TimestampUtil.CurrentTime - helper.GetEventButtonActivationTimestamp(), 0, 5);

			// The server keeps the first time: an hour later it answers the hour.
			player.EventButtonActivatedAt = player.EventButtonActivatedAt.Value.AddHours(-1);
			Assert.InRange(Await<ServerScheduledEventsFirstSessionQueryResponseEvent>(new ScheduledEventsFirstSessionQueryCommand()).SecondsSinceEventButtonActivation, 3600, 3605);
		}

		[Fact]
		public void EventsButton_OpensTheEventList_WhoseEntryOpensTheEvent_AndItsRankingButtonTheRanking()
		{
			_server.World.QuestRules.CyclesStart = DateTime.UtcNow.AddHours(-1);
			PlayerState player = StartGame();
			PlayerState second = _server.World.Register("device-quests-2", null, "secret", "en", "US");
			long running = _server.World.QuestRules.ScheduledEvents.Last().Id;
			second.EventPoints[running] = 60;
			// The player trains five rovers while the event runs: 20 points each.
			Assert.Equal(Statuses.Resolved, Send(new UnitsRecruitmentCommand(new ElroRia.Millenium.Balancing.Metadata.QuantityItemWod(102, 5L))).State);
			GameStart.RunUntil(() => Systems.Get<ScheduledEventsSystem>().Helper != null);
			// The rig at level 2 turns the events button on; it shows once the events are known.
			player.Buildings[1] = 300102;
			EventsManager.SendEvent(new PlayerBaseQueryEvent());
			GameStart.RunUntil(() => Systems.Get<ScheduledEventsSystem>().Helper.ShouldShowEventButton());
			GameStart.RunUntil(() => Shown<HudFloatingAction>() != null);
			// The rovers passed the event's milestones: their rewards dialog is shown, and the
			// button with it.
			Raise<ServerScheduledEventsUpdatedEvent>(new GetScheduledEventsEvent());

			// The HUD's events button opens the event list; the running event's entry opens the event,
			// whose ranking button opens the ranking, best first.
			ScheduledEventButton events = null;
			GameStart.RunUntil(() => (events = Shown<HudFloatingAction>().transform.Find("Events").GetComponentInChildren<ScheduledEventButton>()) != null && events.IsInitialized);
			Press(events);
			GameStart.RunUntil(() => Shown<ScheduledEventsMainScreen>() != null && Object.FindObjectsOfType<ScheduledEventEntry>().Count(e => e.IsInitialized) == 2);
			Assert.Equal("Events", Text(Shown<ScheduledEventsMainScreen>().transform.Find("TitleBar/ScreenTitleBar/Title").GetComponentInChildren<LabelWidget>()));
			ScheduledEventEntry runningEntry = Object.FindObjectsOfType<ScheduledEventEntry>().Single(e => Text(e.transform.Find("Time").GetComponentInChildren<LabelWidget>()).StartsWith("Ends in"));
			Assert.Matches("^Ends in 2d 2[23]:[0-9]{2}:[0-9]{2}$", Text(runningEntry.transform.Find("Time").GetComponentInChildren<LabelWidget>()));
			// Scored, its row shows the rank, the points and the milestone bar in place of the description.
			GameStart.RunUntil(() => runningEntry.GetComponentInChildren<ScheduledEventDescriptionProgress>()?.IsInitialized == true);
			Assert.Equal(new[] { "#1", "100 points" }, runningEntry.GetComponentInChildren<ScheduledEventDescriptionProgress>().GetComponentsInChildren<LabelWidget>()
				.Where(l => l.GetComponentInParent<MilestoneProgressbar>() == null).Select(Text).ToArray());
			Assert.NotNull(runningEntry.GetComponentInChildren<ScheduledEventDescriptionProgress>().GetComponentInChildren<MilestoneProgressbar>());
			Press(runningEntry.GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<ScheduledEventScreen>() != null && Shown<GenericActionBar>() != null);
			Assert.Equal("Ends in", Text(Shown<ScheduledEventScreen>().transform.Find("Header/ScheduledEventScreenHeader/EndsInTitle").GetComponentInChildren<LabelWidget>()));
			// It opens on its goals: the bar at the player's points over the milestones, the points each
			// unit trained gives, the milestones' rewards by their points and the first rank's reward.
			ScheduledEventGoalsTab goals = null;
			GameStart.RunUntil(() => (goals = Shown<ScheduledEventGoalsTab>()) != null && goals.GetComponentsInChildren<OneTimeRewardEntry>().Length == 6);
			Assert.Equal(new[] { "Goals", "Rewards" }, Shown<ScheduledEventScreen>().GetComponentsInChildren<ScreenTabButton>().Select(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text).ToArray());
			MilestoneProgressbar bar = goals.GetComponentInChildren<MilestoneProgressbar>();
			Assert.Equal(100, bar.Model.CurrentAmount);
			Assert.Equal(new long[] { 25, 75, 155 }, bar.Model.Thresholds.Select(t => t.ThresholdAmount).ToArray());
			Assert.Equal(new[] { "Rifleman x1", "x10 points", "Rover x1", "x20 points" }, goals.GetComponentInChildren<ScheduledEventPointsList>().GetComponentsInChildren<CustomOneTimeRewardEntry>()
				.SelectMany(e => e.GetComponentsInChildren<LabelWidget>()).Select(Text).ToArray());
			Assert.Equal(new[] { "25 points", "Gems", "x10", "75 points", "Metal pack (1,000 metal)", "x1", "155 points", "Gems", "x25", "Metal pack (1,000 metal)", "x1",
				"#1", "Gems", "x100", "Metal pack (1,000 metal)", "x2" }, goals.GetComponentsInChildren<ScheduledEventSet>()
				.SelectMany(s => s.GetComponentsInChildren<LabelWidget>()).Select(Text).ToArray());
			// Its rewards tab: the ranking rewards of the balancing, by ranks.
			Press(Shown<ScheduledEventScreen>().GetComponentsInChildren<ScreenTabButton>()[1].GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Object.FindObjectsOfType<ScheduledEventRankingRewardEntry>().Length == 3);
			Assert.Equal(new[] { "1", "x100", "x2", "2 - 3", "x50", "x1", "4 - 10", "x20" }, Object.FindObjectsOfType<ScheduledEventRankingRewardEntry>()
				.SelectMany(e => e.GetComponentsInChildren<LabelWidget>().Where(l => l.GetComponentInParent<DefaultButtonWidget>() == null)).Select(Text).ToArray());
			Press(Shown<GenericActionBar>().GetButton(0));
			GameStart.RunUntil(() => Object.FindObjectsOfType<ScheduledEventRankingEntry>().Length == 2);
			Assert.Equal(new[] { "1", player.Name, "100", "2", second.Name, "60" },
				Object.FindObjectsOfType<ScheduledEventRankingEntry>().SelectMany(e => e.GetComponentsInChildren<LabelWidget>()).Select(Text).ToArray());
			// The event's go button: the event counts trained units, so it goes to the training
			// grounds, which the player has yet to build: the city is focused on a slot for them.
			Raise<FocusCitySlotEvent>(() => Press(Object.FindObjectsOfType<ScheduledEventScreen>().Single().GetComponentInChildren<GenericActionBar>().GetButton(1)));

			// The goals' information view, closed, is the one the hero screen's Stats tab takes next: its
			// information button and source filter show.
			GameStart.RunUntil(() => { Input.PressKey(KeyCode.Escape); return Shown<ScheduledEventScreen>() == null && Shown<ScheduledEventsMainScreen>() == null; });
			EventsManager.SendEvent(new OpenScreenWithTabs().Set("HeroScreen"));
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.Hero.UI.Screens.HeroScreen>()?.GetComponentsInChildren<ScreenTabButton>().Length == 3);
			Press(Shown<ElroRia.Millenium.Hero.UI.Screens.HeroScreen>().GetComponentsInChildren<ScreenTabButton>()[2].GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.Hero.UI.Tabs.HeroStatsTab>()?.GetComponentInChildren<StatModifierSourcesWidget>() != null);
			Assert.NotNull(Shown<ElroRia.Millenium.Hero.UI.Tabs.HeroStatsTab>().GetComponentInChildren<InformationButton>());
		}

		[Fact]
		public void EventList_TheComingEventsEntryOpensItsInfoScreen_WhosePointsListOpensThePointsDialog()
		{
			_server.World.QuestRules.CyclesStart = DateTime.UtcNow.AddHours(-1);
			StartGame();
			GameStart.RunUntil(() => Systems.Get<ScheduledEventsSystem>().Helper != null);
			Raise<ServerScheduledEventsUpdatedEvent>(new GetScheduledEventsEvent());
			Systems.Get<ScheduledEventsSystem>().Helper.ShowEventListScreen();

			// The coming event, in 4 days less the hour, opens its info screen.
			ScheduledEventEntry coming = null;
			GameStart.RunUntil(() => (coming = Object.FindObjectsOfType<ScheduledEventEntry>().FirstOrDefault(e => e.IsInitialized && Text(e.transform.Find("Time").GetComponentInChildren<LabelWidget>()).StartsWith("Starts in"))) != null);
			Assert.Matches("^Starts in 3d 2[23]:[0-9]{2}:[0-9]{2}$", Text(coming.transform.Find("Time").GetComponentInChildren<LabelWidget>()));
			Press(coming.GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<ScheduledEventInfoScreen>() != null && Shown<ScheduledEventButtonEntry>() != null);
			Assert.Equal("Solo event", Text(Shown<ScheduledEventHeaderEntry>().GetComponentInChildren<LabelWidget>()));
			// Its points list's button opens the points of each unit.
			Press(Shown<ScheduledEventButtonEntry>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<ScheduledEventPointsDialog>() != null && Shown<ScheduledEventPointsDialog>().GetComponentsInChildren<CustomOneTimeRewardEntry>().Length == 2);
			Assert.Equal(new[] { "Rifleman x1", "x10", "Rover x1", "x20" }, Shown<ScheduledEventPointsDialog>().GetComponentsInChildren<CustomOneTimeRewardEntry>()
				.SelectMany(e => e.GetComponentsInChildren<LabelWidget>()).Select(Text).ToArray());
		}

		[Fact]
		public void Event_UnitsTrainedPastAMilestone_ShowItsRewardInTheRewardsDialog_WhichIsGranted()
		{
			_server.World.QuestRules.CyclesStart = DateTime.UtcNow.AddHours(-1);
			StartGame();
			GameStart.RunUntil(() => Systems.Get<ScheduledEventsSystem>().Helper != null);
			Raise<ServerStatsUpdatedEvent>(new PlayerStatsRequestEvent());
			double hardCurrency = Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue;

			// Three riflemen: 30 points, past the first milestone (25): 10 hard currency.
			Assert.Equal(Statuses.Resolved, Send(new UnitsRecruitmentCommand(new ElroRia.Millenium.Balancing.Metadata.QuantityItemWod(101, 3L))).State);
			GameStart.RunUntil(() => Shown<ScheduledEventRewardDialog>() != null && Shown<OneTimeRewardEntry>() != null);
			Assert.Equal(new[] { "Gems", "x10" }, Shown<ScheduledEventRewardDialog>().GetComponentsInChildren<OneTimeRewardEntry>()
				.SelectMany(e => e.GetComponentsInChildren<LabelWidget>()).Select(Text).ToArray());
			Assert.NotNull(Shown<MilestoneProgressbar>());
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == hardCurrency + 10);
		}

		[Fact]
		public void Event_ItsEndShowsTheRankAndItsRewardInTheRewardsDialog_AndTheHistoryTabItsRanking()
		{
			PlayerState player = StartGame();
			GameStart.RunUntil(() => Systems.Get<ScheduledEventsSystem>().Helper != null);
			QuestRules.EventCharacteristic solo = _server.World.QuestRules.EventCharacteristics.Single();
			// A cycle of two minutes, its event ending in 62 s: told of it, the events' helper notices its ending a minute before, named.
			solo.CooldownSeconds = 2;
			solo.CycleSeconds = 120;
			_server.World.QuestRules.CyclesStart = DateTime.UtcNow.AddSeconds(-56);
			Raise<ServerScheduledEventsUpdatedEvent>(new GetScheduledEventsEvent());
			Func<string> notice = () => Shown<ElroRia.Millenium.Notifications.Widgets.GenericNotificationWidget>() is var shown && shown != null && shown.gameObject.activeInHierarchy
				? shown.transform.Find("Header").GetComponent<TMPro.TextMeshProUGUI>().text + ": " + shown.transform.Find("Body").GetComponent<TMPro.TextMeshProUGUI>().text : null;
			GameStart.RunUntil(() => notice() == "Event ending: Solo event ends in 00:01:00");
			// A short cycle, as a run sets it: a minute, the event's 58 seconds of it, ending in 2.
			solo.CycleSeconds = 60;
			_server.World.QuestRules.CyclesStart = DateTime.UtcNow.AddSeconds(-56);
			Assert.Equal(Statuses.Resolved, Send(new UnitsRecruitmentCommand(new ElroRia.Millenium.Balancing.Metadata.QuantityItemWod(101, 1L))).State);
			// Told of it, the events' helper notices the next event's start, 2 s after this one's end, named.
			Raise<ServerScheduledEventsUpdatedEvent>(new GetScheduledEventsEvent());
			GameStart.RunUntil(() => notice() == "Event started: Solo event has started");

			GameStart.RunUntil(() => Shown<ScheduledEventRewardDialog>() != null && Shown<OneTimeRewardEntry>() != null);
			Assert.Equal("Event over: rank #1", Text(Shown<ScheduledEventRewardDialog>().GetComponentInChildren<DialogTitleBar>().GetComponentInChildren<LabelWidget>()));
			Assert.Equal(new[] { "Gems", "x100", "Metal pack (1,000 metal)", "x2" }, Shown<ScheduledEventRewardDialog>().GetComponentsInChildren<OneTimeRewardEntry>()
				.SelectMany(e => e.GetComponentsInChildren<LabelWidget>()).Select(Text).ToArray());
			Press(Shown<ScheduledEventRewardDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);

			Systems.Get<ScheduledEventsSystem>().Helper.ShowEventListScreen();
			GameStart.RunUntil(() => Shown<ScheduledEventsMainScreen>() != null && Shown<ScheduledEventsMainScreen>().GetComponentsInChildren<ScreenTabButton>().Length == 2);
			Press(Shown<ScheduledEventsMainScreen>().GetComponentsInChildren<ScreenTabButton>()[1].GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<ScheduledEventHistoryRankingEntry>() != null);
			Assert.Equal(new[] { "1", player.Name, "10" }, Shown<ScheduledEventHistoryRankingEntry>().GetComponentsInChildren<LabelWidget>().Select(Text).Take(3).ToArray());
			// Its button, beside the rank's two rewards, opens the rewards dialog.
			GameStart.RunUntil(() => Shown<ScheduledEventHistoryRankingEntry>().transform.Find("Details").GetComponentInChildren<DefaultButtonWidget>() != null);
			Assert.Equal("Rewards", ButtonText(SlotButton(Shown<ScheduledEventHistoryRankingEntry>(), "Details")));
		}

		[Fact]
		public void OneTimeReward_TheRigsLevelUpGrantShowsItsDialog_WhoseButtonClosesIt_AndIsGrantedOnce()
		{
			PlayerState player = StartGame();
			// The rig (the command center) upgraded to level 2 at once for 20 hard currency: its
			// level-up reward comes with it, 30 hard currency and a food pack.
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(1, 300102, true));
			GameStart.RunUntil(() => Shown<OneTimeRewardDialog>() != null && Shown<OneTimeRewardEntry>() != null);
			GameStart.RunUntil(() => Object.FindObjectsOfType<OneTimeRewardEntry>().Length == 2);
			Assert.Equal(new[] { "Gems", "x30", "Metal pack (1,000 metal)", "x1" },
				Object.FindObjectsOfType<OneTimeRewardEntry>().SelectMany(e => e.GetComponentsInChildren<LabelWidget>()).Select(Text).ToArray());
			GameStart.RunUntil(() => Systems.Get<InventorySystem>().GetConsumableCountById(3002) == 1 && Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 110);

			Press(Shown<OneTimeRewardDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => Shown<OneTimeRewardDialog>() == null);
			// Once only.
			Assert.NotNull(QuestHandlers.GrantOneTimeReward(_server, player, 9501));
			Assert.Equal(110, player.StatValue(HardCurrency));
		}

		[Fact]
		public void Profile_StatusIsChangedFromItsDialog_AndTheProfileShowsIt()
		{
			PlayerState player = StartGame();
			Raise<ProfileStatusChangeResponseEvent>(new ProfileStatusChangeRequestEvent("Hello"));
			Assert.Equal("Hello", player.StatusMessage);
			Raise<PlayerProfileQueryReceivedEvent>(new PlayerProfileQueryRequestEvent(player.Id));
			Assert.Equal("Hello", Systems.Get<PlayerProfileSystem>().CurrentPlayerLastSavedProfileData.Status);

			// The profile's stats come with the stats query.
			player.Stats[TrackedStat] = 42;
			EventsManager.SendEvent(new PlayerStatsRequestEvent());
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().GetResourceModelByStatId(TrackedStat).CurrentValue == 42);
		}

		[Fact]
		public void VaultInvestmentTakesTheAmountAndPaysItBackWithInterestOnceItsTimeHasRun()
		{
			_server.World.QuestRules.FindVaultOption(1, InvestmentOption.OPTION_1).Seconds = 1;
			_player.Stats[HardCurrency] = 500;

			ServerVaultStartedInvestmentEvent started;
			ServerStatsUpdatedEvent stats = Await<ServerStatsUpdatedEvent, ServerVaultStartedInvestmentEvent>(new VaultStartInvestmentCommand(100, InvestmentOption.OPTION_1), out started);
			Assert.Equal(100, started.VaultInvestment.InvestmentAmount);
			Assert.Equal(400, stats.Stats.Find(s => s.Id == HardCurrency).Value);
			// A new login's vault query gets the running investment.
			Assert.Equal(100, Await<ServerVaultUpdatedEvent>(new VaultQueryCommand()).VaultInvestment.InvestmentAmount);

			// Not yet ripe: collecting is refused.
			Assert.IsType<CommandException>(Refused(new VaultCollectInvestmentCommand()));

			Thread.Sleep(1100);
			stats = Await<ServerStatsUpdatedEvent>(new VaultCollectInvestmentCommand());
			Assert.Equal(510, stats.Stats.Find(s => s.Id == HardCurrency).Value);
		}

		[Fact]
		public void ImpossibleRequestsAreRefused()
		{
			_player.Stats[HardCurrency] = 50;
			_player.Stats[TrackedStat] = 50;

			// A quest not finished, and one the player does not have.
			Assert.IsType<CommandException>(Refused(new FinishQuestCommand(1001)));
			Assert.IsType<CommandException>(Refused(new FinishQuestCommand(1002)));

			// More than held, more than the option allows, an option the level does not offer.
			Assert.IsType<CommandException>(Refused(new VaultStartInvestmentCommand(100, InvestmentOption.OPTION_1)));
			_player.Stats[HardCurrency] = 10000;
			Assert.IsType<CommandException>(Refused(new VaultStartInvestmentCommand(2000, InvestmentOption.OPTION_1)));
			Assert.IsType<CommandException>(Refused(new VaultStartInvestmentCommand(100, InvestmentOption.OPTION_3)));
			// A second investment while one runs; withdrawing returns the amount without interest.
			Assert.Equal(Statuses.Resolved, Send(new VaultStartInvestmentCommand(100, InvestmentOption.OPTION_1)).State);
			Assert.IsType<CommandException>(Refused(new VaultStartInvestmentCommand(100, InvestmentOption.OPTION_1)));
			Assert.Equal(Statuses.Resolved, Send(new VaultWithdrawInvestmentCommand()).State);
			Assert.Equal(10000, _player.Stats[HardCurrency]);
			Assert.IsType<CommandException>(Refused(new VaultCollectInvestmentCommand()));

			// A mission that does not exist; a second one while one runs.
			ServerMissionsUpdatedEvent missions = Await<ServerMissionsUpdatedEvent>(new MissionsQueryCommand(Com.Elroria.Millennium.Protobuf.Missions.MissionType.Daily));
			Assert.IsType<CommandException>(Refused(new StartMissionQueryCommand(999)));
			Assert.Equal(Statuses.Resolved, Send(new StartMissionQueryCommand(missions.MissionList[0].Id)).State);
			Assert.IsType<CommandException>(Refused(new StartMissionQueryCommand(missions.MissionList[1].Id)));
			// The running mission's completion before its time has run, told in the error dialog.
			RunUntilEvent<ElroRia.Millenium.UI.Events.Dialog.OpenErrorDialog>(() => Assert.IsType<CommandException>(Refused(new CompleteMissionCommand(missions.MissionList[0].Id))));

			// An event the server does not run.
			Assert.IsType<CommandException>(Refused(new ScheduledEventRankingCommand(99, 0, 10, false)));

			// A status longer than the server takes comes back with an error and leaves the old one.
			ProfileStatusChangeResponseEvent changed = Await<ProfileStatusChangeResponseEvent>(new PlayerProfileChangeStatusCommand(new string('x', 101)), Statuses.Rejected);
			Assert.NotNull(changed.Error);
			Assert.Equal(string.Empty, _player.StatusMessage);
		}


		private static string Text(LabelWidget label) => label.GetComponent<TMPro.TextMeshProUGUI>().text;

		/// <summary>The entry's action button, in the slot of its layout.</summary>
		private static DefaultButtonWidget ActionButton(MissionAccordionEntry entry) => SlotButton(entry, "Action");

		/// <summary>The button in the widget's slot of that name, in its layout.</summary>
		private static DefaultButtonWidget SlotButton(Component widget, string slot) =>
			widget.GetComponentsInChildren<Transform>().First(t => t.name == slot).GetComponentInChildren<DefaultButtonWidget>();

		/// <summary>The button's own text, as the player reads it; null when it shows none (its text hidden).</summary>
		private static string ButtonText(DefaultButtonWidget button) => button.GetComponentInChildren<TMPro.TMP_Text>()?.text;

		/// <summary>Starts the game from Start's set-up; the server's player it logged in as.</summary>
		private PlayerState StartGame()
		{
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			_network = Systems.Get<ISendCommand>();
			return _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
		}

		/// <summary>Sends the game's event (what a button sends) and runs frames until T comes.</summary>
		private static T Raise<T>(GameEvent sent) where T : GameEvent => Raise<T>(() => EventsManager.SendEvent(sent));

		private static T Raise<T>(Action press) where T : GameEvent => RunUntilEvent<T>(press);

		/// <summary>
		/// Sends the command, runs frames until it is answered and returns the event of type T it
		/// raised.
		/// </summary>
		private T Await<T>(IClientServerCommand command, Statuses expected = Statuses.Resolved) where T : GameEvent
		{
			T received = null;
			Action<T> onReceived = e => received = e;
			EventsManager.AddListener(onReceived);
			try
			{
				Assert.Equal(expected, Send(command).State);
			}
			finally
			{
				EventsManager.RemoveListener(onReceived);
			}
			Assert.NotNull(received);
			return received;
		}

		private T Await<T, TAlso>(IClientServerCommand command, out TAlso also) where T : GameEvent where TAlso : GameEvent
		{
			TAlso alsoReceived = null;
			Action<TAlso> onAlso = e => alsoReceived = e;
			EventsManager.AddListener(onAlso);
			try
			{
				T received = Await<T>(command);
				Assert.NotNull(alsoReceived);
				also = alsoReceived;
				return received;
			}
			finally
			{
				EventsManager.RemoveListener(onAlso);
			}
		}

		private IPromise Send(IClientServerCommand command)
		{
			IPromise sent = _network.SendCommand(command);
			GameStart.RunUntil(() => sent.State != Statuses.Pending);
			return sent;
		}

		private Exception Refused(IClientServerCommand command)
		{
			Exception failure = null;
			IPromise sent = _network.SendCommand(command);
			sent.Then(() => { }, e => failure = e);
			GameStart.RunUntil(() => sent.State != Statuses.Pending);
			Assert.Equal(Statuses.Rejected, sent.State);
			return failure;
		}

		private ISendCommand StartNetwork(int port)
		{
			string resources = Path.Combine(_folder, "Resources");
			File.WriteAllText(Path.Combine(resources, "Servers.json"),
				"{\"NetworkConfigurations\":[{\"ServerName\":\"local\",\"Host\":\"127.0.0.1\",\"Port\":" + port + "}]}");
			File.WriteAllText(Path.Combine(resources, "Network.prefab"),
				"{\"name\":\"Network\",\"components\":[{\"type\":\"ElroRia.Moonshots.CoreNetwork.CoreNetworkSystem\",\"fields\":" +
				"{\"_networkServerConfigurations\":\"@Servers\",\"MaxSecondsTimeOut\":10}}]}");

			CoreNetworkSystem network = Object.Instantiate(Resources.Load<GameObject>("Network")).GetComponent<CoreNetworkSystem>();
			bool connected = false;
			Action<ConnectionSucceedEvent> onConnected = e => connected = true;
			EventsManager.AddListener(onConnected);
			try
			{
				network.AwakeSystem();
				network.PostAwakeSystem();
				GameStart.RunUntil(() => connected);
			}
			finally
			{
				EventsManager.RemoveListener(onConnected);
			}
			return network;
		}
	}
}
