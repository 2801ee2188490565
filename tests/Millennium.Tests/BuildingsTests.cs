using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Buildings.Events;
using ElroRia.Millenium.Buildings.Widgets;
using ElroRia.Millenium.Buildings.Widgets.BuildingList;
using ElroRia.Millenium.Buildings.Widgets.ConstructionAndUpgrade;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
using ElroRia.Millenium.Buildings.Widgets.Manage;
using ElroRia.Millenium.GameResources.Widgets.Production;
using ElroRia.Millenium.Hero.UI.Screens;
using ElroRia.Millenium.Hero.UI.Widgets;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Research.UI.Screens;
using ElroRia.Millenium.Research.UI.Tabs;
using ElroRia.Millenium.Research.UI.Widgets;
using ElroRia.Millenium.SkillTree;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Millenium.Tasks.Widgets;
using ElroRia.Millenium.UI.Events.Dialog;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using ElroRia.Millenium.UnlockTree.Data;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;
using GameServer;
using PELSALIA.Millennium;
using PELSALIA.Millennium.TextLink;
using UnityEngine;
using Xunit;
using static Millennium.Tests.GameStart;
using Object = UnityEngine.Object;

namespace Millennium.Tests
{
	/// <summary>
	/// Buildings, research and their trees as Start brings them up from the shipped data, against
	/// the game-server stand-in on a free local port.
	/// </summary>
	[Collection("Engine")]
	public class BuildingsTests : IDisposable
	{
		private readonly string _save = Path.Combine(Path.GetTempPath(), "buildings-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Server _server = GameStart.StartServer();

		public void Dispose()
		{
			Engine.Reset();
			_server.Stop();
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		[Fact]
		public void ResearchTreeIsBuiltFromTheShippedResearchData()
		{
			Engine.Reset();
			Start.Program.SetUp(Start.Program.FindData(), _save, _server.Port);
			GameStart.RunUntil(() => Systems.Get<UnlockTreeSystem>() != null);

			UnlockTreeStructure economy = Systems.Get<UnlockTreeSystem>().TreeStructures[UnlockTreeStructureType.economytreeresearch];
			Assert.Equal(2, economy.SkillLeaves.Count);
			Assert.Equal(2, economy.Rows);
			UnlockTreeLeaf refining = economy.SkillLeaves[4002];
			Assert.Equal(1, refining.Coordinate.X);
			Assert.Equal(1, refining.Coordinate.Y);
			UnlockTreeRequirementLine line = Assert.Single(refining.RequirementLines);
			Assert.Same(line, economy.TreeLines[4901]);
			Assert.Equal(3, line.LineCoordinateList.Count);
			Assert.Empty(economy.SkillLeaves[4001].RequirementLines);
		}

		private const int Laboratory = 300201, Refinery = 300301, Oxygen = 11, Metal = 10, HardCurrency = 1, SecondBuildingQueue = 8205, SecondBuildingQueueDay = 3007, ProductionBoost = 301, ProductionBoostHour = 3003, ResearchCompleted = 7402, TimeSkip5Minutes = 3001;

		private readonly List<int> _notified = new List<int>();

		private PlayerState LogIn()
		{
			GameStart.StartAndLogIn(_server, _save);
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(1) == 300101);
			EventsManager.AddListener<ElroRia.Moonshots.Millenium.Notifications.NotificationEvent>(e => _notified.Add(e.NotificationWodId));
			return _server.World.Find(Systems.Get<PELSALIA.Millennium.AccountSystem>().PlayerId);
		}

		[Fact]
		public void EachLoginLoadsTheBaseAsTheServerHoldsIt()
		{
			PlayerState player = LogIn();
			Assert.False(Systems.Get<MillenniumBuildingSystem>().SlotHasBuilding(2));

			// Built while the game was closed: the next start shows it, with no event of the test's.
			player.Buildings[2] = Refinery;
			GameStart.StartAndLogIn(_server, _save);
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(2) == Refinery);
			Assert.Equal(300101, Systems.Get<MillenniumBuildingSystem>().GetBuildingId(1));
		}

		private static void RunUntilErrorDialog(Action act)
		{
			bool shown = false;
			Action<OpenErrorDialog> onError = e => shown = true;
			EventsManager.AddListener(onError);
			try
			{
				act();
				GameStart.RunUntil(() => shown);
			}
			finally
			{
				EventsManager.RemoveListener(onError);
			}
		}

		private static ITask Task(string type) => Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType(type);

		[Fact]
		public void BuildingConstructedInASlotPaysItsCostAndRunsUntilItsFreeSkip()
		{
			PlayerState player = LogIn();
			var buildings = Systems.Get<MillenniumBuildingSystem>();

			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Laboratory));
			GameStart.RunUntil(() => buildings.GetBuildingId(2) == Laboratory && Task("BUILDING") != null);
			Assert.True(buildings.IsBuildingUnderFirstConstruction(2));
			Assert.Equal(4800, player.Stats[Oxygen]);
			Assert.Equal(4900, player.Stats[Metal]);

			// A minute left, within the free five: the task button's free skip ends it for nothing.
			EventsManager.SendEvent(new TimeSkipTaskEvent().Set(Task("BUILDING")));
			GameStart.RunUntil(() => Task("BUILDING") == null);
			Assert.False(buildings.IsBuildingUnderConstruction(2));
			Assert.Empty(player.BuildingTasks);
			Assert.Equal(100, player.Stats[HardCurrency]);
		}

		[Fact]
		public void ConstructionSpedUpWithATimeSkipConsumableEndsAndUsesIt_WithoutOneItIsRefused()
		{
			PlayerState player = LogIn();
			player.AddConsumables(TimeSkip5Minutes, 1);
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Laboratory));
			GameStart.RunUntil(() => Task("BUILDING") != null);

			// The time-skip screen's use button: the task uses the consumables it was given.
			var skips = new Dictionary<int, int> { { TimeSkip5Minutes, 1 } };
			EventsManager.SendEvent(new TimeSkipTaskEvent().Set(Task("BUILDING"), skips));
			GameStart.RunUntil(() => Task("BUILDING") == null);
			Assert.Equal(0, player.ConsumableCount(TimeSkip5Minutes));
			Assert.Empty(player.BuildingTasks);
			Assert.Equal(100, player.Stats[HardCurrency]);

			EventsManager.SendEvent(new ConstructBuildingEvent().Set(3, Refinery));
			GameStart.RunUntil(() => Task("BUILDING") != null);
			RunUntilErrorDialog(() => EventsManager.SendEvent(new TimeSkipTaskEvent().Set(Task("BUILDING"), skips)));
			Assert.Single(player.BuildingTasks);
		}

		[Fact]
		public void CancelledConstructionFromItsScreenEmptiesTheSlotAndGivesTheCostBack()
		{
			PlayerState player = LogIn();
			var buildings = Systems.Get<MillenniumBuildingSystem>();
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(3, Refinery));
			GameStart.RunUntil(() => Task("BUILDING") != null);

			// Its screen, whose production tab listens while it is built: the task's cancel button, confirmed.
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(3));
			GameStart.RunUntil(() => Shown<BuildingProductionTab>() != null && Shown<ScreenTaskWidget>() != null);
			Press(Shown<ScreenTaskWidget>().transform.Find("Cancel").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<DialogWithLabel>() != null);
			Press(Shown<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => Task("BUILDING") == null && !buildings.SlotHasBuilding(3));
			Assert.Equal(5000, player.Stats[Metal]);
			Assert.Equal(5000, Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().GetStatValueById(Metal));   // what the HUD shows
			Assert.False(player.Buildings.ContainsKey(3));
			Assert.Contains(7503, _notified); // the building system helper's cancelled-construction notification
		}

		[Fact]
		public void ResearchStartsOnlyWithItsBuildingRequirementAndEndsWhenItsTimerRunsOut()
		{
			PlayerState player = LogIn();
			var research = Systems.Get<ResearchSystem>();
			Assert.True(research.IsNextLevelRequirementLocked(4001));

			// Refused while the laboratory is missing; the laboratory then built at once is answered after it.
			research.StartResearch(4001, false);
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Laboratory, true));
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(2) == Laboratory);
			Assert.Empty(player.ResearchTasks);
			Assert.Null(Task("RESEARCH"));
			Assert.Equal(4800, player.Stats[Oxygen]);

			Assert.False(research.IsNextLevelRequirementLocked(4001));
			research.StartResearch(4001, false);
			GameStart.RunUntil(() => Task("RESEARCH") != null);
			Assert.Equal(4700, player.Stats[Oxygen]);

			// The server's clock runs the research out; the client's timer then asks for the base.
			player.ResearchTasks[0].End = DateTime.UtcNow;
			Task("RESEARCH").SecondsLeft = 0;
			GameStart.RunUntil(() => research.DoesPlayerOwnResearchLevel(400101));
			Assert.Null(Task("RESEARCH"));
			GameStart.RunUntil(() => _notified.Contains(ResearchCompleted));
		}


		[Fact]
		public void EmptySlotOpensTheBuildingList_TheLaboratoryEntryOpensItsConstructionScreen_WhoseTimedButtonBuildsIt()
		{
			PlayerState player = LogIn();
			// The city slot's tap: the UI helper opens the building list of an empty slot.
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(2));
			GameStart.RunUntil(() => Shown<BuildingListScreen>() != null);
			BuildingEntry laboratory = Shown<BuildingListScreen>().GetComponentsInChildren<BuildingEntry>().Single(e => e.GetWodId() == Laboratory);
			laboratory.GetButton().onClick.Invoke();
			GameStart.RunUntil(() => Shown<BuildingConstructionTab>() != null);
			// Its instant button, free for the laboratory, shows no price: its label says what it does.
			Assert.Equal("Build now", Shown<BuildingConstructionTab>().transform.Find("Actions/Instant").GetComponentInChildren<TMPro.TMP_Text>()?.text);
			// The base asked for again while it is open, as a training's end does, with metal spent meanwhile: it
			// keeps the laboratory, its metal line held against the new stock, its time and its timed button.
			player.Stats[Metal] = 4000;
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => Shown<BuildingConstructionTab>().GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == "<color=#33CC33>4,000</color> / 100"));
			DefaultButtonWidget timed = Shown<BuildingConstructionTab>().transform.Find("Actions/Timed").GetComponentInChildren<DefaultButtonWidget>();
			Assert.Contains(timed.GetComponentsInChildren<TMPro.TMP_Text>(), t => t.text == "00:01:00");
			Assert.True(timed.Interactable);

			Press(Shown<BuildingConstructionTab>().transform.Find("Actions/Timed").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Task("BUILDING") != null);
			Assert.Equal(Laboratory, player.Buildings[2]);
			Assert.Equal(4800, player.Stats[Oxygen]);
		}

		[Fact]
		public void TheInformationButtonsOfTheCommandCentersHeaderAndTheBuildingListsHeaderOpenTheirInformationDialogs()
		{
			LogIn();
			foreach (var (slot, title, text) in new[] { (1, "Command center", "The heart of your base."), (2, "Buildings", "Choose the building to construct in this slot.") })
			{
				// The city slot's tap: a built slot's screen has a building header, an empty one's list a building list header.
				EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(slot));
				Func<Widget> header = () => slot == 1 ? Shown<BuildingHeader>() : Shown<BuildingListHeader>();
				GameStart.RunUntil(() => header() != null && header().GetComponentInChildren<InformationButton>()?.IsInitialized == true);
				DefaultButtonWidget button = header().GetComponentInChildren<InformationButton>().GetComponentInChildren<DefaultButtonWidget>(true);
				Assert.True(button.Visible);
				Press(button);
				GameStart.RunUntil(() => Shown<InformationDialog>() != null);
				string[] shown = Shown<InformationDialog>().GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToArray();
				Assert.Contains(title, shown);
				Assert.Contains(shown, t => t.StartsWith(text));
				Press(Shown<InformationDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
				GameStart.RunUntil(() => Shown<InformationDialog>() == null);
			}
		}

		[Fact]
		public void BuiltSlotOpensItsBuildingScreen_WhoseUpgradeTabButtonUpgradesTheCommandCenter_ItsTaskCancelButtonCancelsTheUpgrade()
		{
			PlayerState player = LogIn();
			// The city slot's tap: the UI helper opens the screen the building's view names.
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(1));
			GameStart.RunUntil(() => Shown<BuildingUpgradeTab>() != null && Shown<BuildingUpgradeTab>().Visible);
			// The header's level, in its level format text.
			Assert.Equal("Level 1/6", Shown<BuildingHeader>().transform.Find("Level").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			// Its cost lines: what is held of each resource the upgrade costs (times the cost multiplier 8201).
			Assert.Contains(Shown<BuildingUpgradeTab>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "<color=#33CC33>5,000</color> / 500");

			Press(Shown<BuildingUpgradeTab>().transform.Find("Actions/Timed").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Task("BUILDING") != null);
			Assert.Equal(300102, player.Buildings[1]);
			Assert.Equal(4500, player.Stats[Oxygen]);
			// The button closed the screen; opened again after a new login, while the upgrade runs, it shows its in-progress tab.
			GameStart.RunUntil(() => Shown<BuildingUpgradeTab>() == null);
			// Ten seconds at the base with nothing open after this long task, the player in no alliance is invited to join one, once.
			GameStart.RunUntil(() => Shown<PELSALIA.Millennium.IncentivizedAllianceScreen>() != null, 30);
			Shown<PELSALIA.Millennium.IncentivizedAllianceScreen>().Close();
			int frames = 0;
			GameStart.RunUntil(() => ++frames > 750, 30);
			Assert.Null(Shown<PELSALIA.Millennium.IncentivizedAllianceScreen>());
			GameStart.StartAndLogIn(_server, _save);
			GameStart.RunUntil(() => Task("BUILDING") != null);
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(1));
			GameStart.RunUntil(() => Shown<BuildingOnUpgradeTab>() != null && Shown<BuildingOnUpgradeTab>().Visible && Shown<ScreenTaskWidget>() != null);
			Assert.Equal("Cancel", Shown<ScreenTaskWidget>().transform.Find("Cancel").GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text);
			// Its task's speed-up screen, opened and left by its back button, shows this screen again.
			Press(Shown<ScreenTaskWidget>().transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<ConsumableUseTimeSkipScreen>() != null);
			Press(Shown<ConsumableUseTimeSkipScreen>().GetComponentInLayoutSlot<ScreenTitleBarBase>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
			GameStart.RunUntil(() => Shown<ConsumableUseTimeSkipScreen>() == null && Shown<ScreenTaskWidget>() != null);

			// The header lists the upgrade's task: its cancel button, confirmed, cancels the upgrade.
			Press(Shown<ScreenTaskWidget>().transform.Find("Cancel").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<DialogWithLabel>() != null);
			Press(Shown<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => Task("BUILDING") == null && Systems.Get<MillenniumBuildingSystem>().GetBuildingId(1) == 300101);
			Assert.Equal(300101, player.Buildings[1]);
			Assert.Equal(5000, player.Stats[Oxygen]);

			// The screen shows its upgrade tab again, once; the slot's tap again opens no second screen.
			GameStart.RunUntil(() => Shown<BuildingUpgradeTab>() != null && Shown<BuildingUpgradeTab>().GetComponent<Canvas>().enabled);
			Assert.Single(Object.FindObjectsOfType<BuildingUpgradeTab>());
			Assert.False(Shown<BuildingOnUpgradeTab>().GetComponent<Canvas>().enabled);
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(1));
			DateTime later = DateTime.Now.AddSeconds(1);
			GameStart.RunUntil(() => DateTime.Now > later);
			Assert.Single(Object.FindObjectsOfType<ElroRia.Millenium.UI.Widgets.Screens.BuildingScreen>());

			// The laboratory's upgrade to its last level, cancelled from its header after a new login:
			// its upgrade tab, loaded hidden with no rows while it ran, lists each requirement row once,
			// though the cancel refreshes it several times in one frame.
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(1, 300102, true));
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(1) == 300102);
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Laboratory, true));
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(2) == Laboratory);
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, 300202));
			GameStart.RunUntil(() => Task("BUILDING") != null);
			GameStart.StartAndLogIn(_server, _save);
			GameStart.RunUntil(() => Task("BUILDING") != null);
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(2));
			GameStart.RunUntil(() => Shown<LaboratoryBuildingHeader>()?.GetComponentInChildren<ScreenTaskWidget>() != null);
			Press(Shown<ScreenTaskWidget>().transform.Find("Cancel").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<DialogWithLabel>() != null);
			Press(Shown<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => Task("BUILDING") == null);
			later = DateTime.Now.AddSeconds(1);
			GameStart.RunUntil(() => DateTime.Now > later);
			string[] rows = Shown<LaboratoryScreen>().GetComponentInChildren<BuildingUpgradeTab>().GetComponentsInChildren<CostsAndBenefitsRequirementEntry>()
				.Select(e => e.transform.Find("Description").GetComponentInChildren<TMPro.TextMeshProUGUI>().text).ToArray();
			Assert.Equal(2, rows.Length);
			Assert.Equal("<color=#33CC33>Command center level 2</color>", rows[0]);
		}

		[Fact]
		public void MiningRigOpensItsOwnScreen_WhoseManageTabListsItsLevels_WhoseUpgradeTabInstantButtonUpgradesItAtOnce()
		{
			PlayerState player = LogIn();
			// The command center is the mining rig (the building helper's characteristic): its view names its own screen.
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(1));
			GameStart.RunUntil(() => Shown<PELSALIA.Millennium.MiningRigUpgradeTab>() != null && Shown<PELSALIA.Millennium.MiningRigUpgradeTab>().Visible);
			// Its manage tab: a row a level, of the base level each gives.
			Press(Object.FindObjectsOfType<ScreenTabButton>().Single(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text == "Manage").GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<BuildingManageTab>() != null && Shown<BuildingManageTab>().GetComponent<Canvas>().enabled);
			Assert.Equal(6, Shown<BuildingManageTab>().transform.Find("Entries").GetComponentsInChildren<ManageEntry>().Length);
			Assert.Contains(Shown<ManageEntriesHeader>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Base level");
			Press(Object.FindObjectsOfType<ScreenTabButton>().Single(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text == "Upgrade").GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<PELSALIA.Millennium.MiningRigUpgradeTab>().GetComponent<Canvas>().enabled);

			Press(Shown<PELSALIA.Millennium.MiningRigUpgradeTab>().transform.Find("Actions/Instant").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetMiningRigLevel() == 2);
			Assert.Equal(300102, player.Buildings[1]);
			Assert.Null(Task("BUILDING"));
			Assert.Equal(110, player.Stats[HardCurrency]); // 20 paid, 30 of the rig's level-up reward
		}

		[Fact]
		public void RunningUpgradesSpeedUpButtonOpensTheTimeSkipScreen_WhoseCompleteButtonEndsItForHardCurrency()
		{
			PlayerState player = LogIn();
			var buildings = Systems.Get<MillenniumBuildingSystem>();
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(1, 300102));
			GameStart.RunUntil(() => Task("BUILDING") != null);
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(1));
			GameStart.RunUntil(() => Shown<ScreenTaskWidget>() != null);

			// Fifteen minutes left: no free skip yet; the screen header's task button speeds up.
			RunUntilErrorDialog(() => EventsManager.SendEvent(new TimeSkipTaskEvent().Set(Task("BUILDING"))));
			Press(Shown<ScreenTaskWidget>().transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<ConsumableUseTimeSkipProgressionBar>() != null);
			Press(Shown<ConsumableUseTimeSkipProgressionBar>().transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Task("BUILDING") == null && !buildings.IsBuildingUnderConstruction(1) && Shown<ConsumableUseTimeSkipScreen>() == null);
			Assert.Equal(300102, buildings.GetBuildingId(1));
			Assert.Empty(player.BuildingTasks);
			Assert.Equal(110, player.Stats[HardCurrency]); // two 5-minute skips (the ten minutes beyond the free five), then 30 of the rig's level-up reward
			// The building's screen, shown again, offers the next upgrade.
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.UI.Widgets.Screens.BuildingScreen>()?.ActiveITab.Widget is MiningRigUpgradeTab);
		}

		[Fact]
		public void StabilizersButtonOpensTheTimeProgressDialog_WhichCountsDown_ItsButtonClosesIt_AtZeroItClosesItself()
		{
			PlayerState player = LogIn();
			// The console's cheat: the base is stabilized in two minutes, which the next login's base tells.
			Assert.True(Opencoding.CommandHandlerSystem.CommandHandlers.Execute("ChangeBaseStabilizeTime 120", out string _));
			GameStart.RunUntil(() => player.BaseStabilizedAt > DateTime.UtcNow);
			GameStart.StartAndLogIn(_server, _save);
			// The HUD's stabilizers button, shown by the unstable-terrain helper, opens the dialog.
			GameStart.RunUntil(() => Shown<ProgressButtonWidget>() != null);
			Press(Shown<ProgressButtonWidget>());
			GameStart.RunUntil(() => Shown<TimeProgressDialog>() != null && Shown<TimeMultiTextProgressBar>() != null);
			Assert.StartsWith("00:01:", Shown<TimeMultiTextProgressBar>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			Press(Shown<TimeProgressDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => Shown<TimeProgressDialog>() == null);

			var parameters = new TimeProgressDialogParameters { ProgressBarParameters = new TimeMultiTextProgressBarParameters
				{ TotalTime = 600, RemainingTime = 1, Texts = new List<LabelParameters> { new LabelParameters() } } };
			EventsManager.SendEvent(new OpenDialog().Set("TimeProgressDialog", parameters));
			GameStart.RunUntil(() => Shown<TimeProgressDialog>() != null);
			GameStart.RunUntil(() => Shown<TimeProgressDialog>() == null);
		}

		[Fact]
		public void ResearchTreeScreenShowsTheTreesResearches_APressedOneOpensItsDetails()
		{
			PlayerState player = LogIn();
			// The laboratory's research category entry: its selection opens that tree's screen.
			Systems.Get<ResearchSystem>().OpenResearchTreeScreen(UnlockTreeStructureType.economytreeresearch);
			GameStart.RunUntil(() => Object.FindObjectsOfType<ResearchTreeEntryWidget>().Count(e => e.IsInitialized) == 2);
			// The requirement line from mining to refining: a segment between each two of its three points.
			GameStart.RunUntil(() => Object.FindObjectsOfType<SkillTreeLineSegment>().Length == 2);
			ResearchTreeEntryWidget mining = Object.FindObjectsOfType<ResearchTreeEntryWidget>().Single(e => e.GetComponentInParent<SkillTreeRow>().transform.GetSiblingIndex() == 0);

			mining.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.RunUntil(() => Shown<ResearchDetailsScreen>() != null);
			// Its description names the bonus its first level gives.
			GameStart.RunUntil(() => Shown<ResearchDetailsDescriptionWidget>() != null && Shown<ResearchDetailsDescriptionWidget>().IsInitialized);
			Assert.Equal("Next bonus: +5%", Shown<ResearchDetailsDescriptionWidget>().transform.Find("Next").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);

			// Back to the categories: another category's tree lists its own research.
			Press(Shown<ResearchDetailsScreen>().GetComponentInLayoutSlot<ScreenTitleBarBase>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
			GameStart.RunUntil(() => Shown<ResearchDetailsScreen>() == null);
			Press(Shown<ResearchTreeScreen>().GetComponentInLayoutSlot<ScreenTitleBarBase>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
			GameStart.RunUntil(() => Shown<ResearchTreeScreen>() == null);
			Systems.Get<ResearchSystem>().OpenResearchTreeScreen(UnlockTreeStructureType.militarytreeresearch);
			GameStart.RunUntil(() => Object.FindObjectsOfType<ResearchTreeEntryWidget>().Any(e => e.IsInitialized));
			Assert.Equal("Weaponry", Object.FindObjectsOfType<ResearchTreeEntryWidget>().Single(e => e.IsInitialized).transform.Find("Top").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);

			// Its one level waited out with its details open: the current bonus shows, no next one.
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Laboratory, true));
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(2) == Laboratory);
			Object.FindObjectsOfType<ResearchTreeEntryWidget>().Single(e => e.IsInitialized).GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.RunUntil(() => Shown<ResearchDetailsDescriptionWidget>() != null && Shown<ResearchDetailsDescriptionWidget>().IsInitialized);
			Press(Shown<ResearchDetailsScreen>().transform.Find("Actions/Timed").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Task("RESEARCH") != null);
			player.ResearchTasks[0].End = DateTime.UtcNow;
			Task("RESEARCH").SecondsLeft = 0;
			Transform description = Shown<ResearchDetailsDescriptionWidget>().transform;
			GameStart.RunUntil(() => description.Find("Current").GetComponentInChildren<TMPro.TextMeshProUGUI>()?.text == "Current bonus: +5%");
			Assert.False(description.Find("Next").gameObject.activeInHierarchy);
		}

		[Fact]
		public void LaboratorySlotOpensTheLaboratoryScreen_ItsHeaderListsTheRunningResearch_ItsCategoryButtonOpensThatTree()
		{
			LogIn();
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Laboratory, true));
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(2) == Laboratory);
			Systems.Get<ResearchSystem>().StartResearch(4001, false);
			GameStart.RunUntil(() => Task("RESEARCH") != null);

			// The laboratory's view names its screen: it opens on the research categories.
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(2));
			GameStart.RunUntil(() => Shown<ResearchCategoriesTab>() != null && Shown<ResearchCategoriesTab>().Visible
				&& Object.FindObjectsOfType<ResearchCategoryEntryWidget>().Any(e => e.IsInitialized));
			Assert.NotNull(Shown<LaboratoryScreen>());
			// No building runs: the header's one task is the research.
			Assert.Single(Shown<LaboratoryBuildingHeader>().GetComponentsInChildren<ScreenTaskWidget>());
			ResearchCategoryEntryWidget economy = Object.FindObjectsOfType<ResearchCategoryEntryWidget>()
				.Single(e => e.Model.TreeType == UnlockTreeStructureType.economytreeresearch);
			Assert.True(economy.transform.Find("InProgress").GetComponentInChildren<ImageWidget>().Visible);
			Assert.Equal("Open", economy.transform.Find("Select").GetComponentInChildren<DefaultButtonWidget>().transform.Find("Text").GetComponent<StyledTextMeshProUgui>().Text);

			Press(economy.transform.Find("Select").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<ResearchTreeScreen>() != null);
		}

		[Fact]
		public void HeroScreenSkillsTabShowsTheShippedSkillTree_APressedSkillShowsItsDetails_WhosePurchaseButtonLearnsIt()
		{
			PlayerState player = LogIn();
			player.Stats[580002] = 1; // a hero skill point
			EventsManager.SendEvent(new ElroRia.Millenium.PlayerProfile.PlayerStatsRequestEvent());
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Hero.HeroSystem>().AvailableSkillPoints == 1);
			// The hero system's "spend points" answer to a level-up opens the skills tab so.
			EventsManager.SendEvent(new OpenScreenWithTabs().Set("HeroScreen", new HeroScreenParameters().Set("HeroSkillsTab")));
			GameStart.RunUntil(() => Object.FindObjectsOfType<HeroSkillEntryWidget>().Count(e => e.IsInitialized) == 1);
			// The screen's hero query finds a new hero, which the hero system customizes first.
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Hero.HeroSystem>().HeroHasBeenCustomized);
			HeroSkillDetailsWidget details = Object.FindObjectOfType<HeroScreen>().GetComponentInChildren<HeroSkillDetailsWidget>(true);
			Assert.False(details.gameObject.activeSelf);

			Object.FindObjectOfType<HeroSkillEntryWidget>().GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			Assert.True(details.gameObject.activeSelf);
			Assert.Equal(5901, details.Model.HeroSkillCharacteristicWodId);

			// Its purchase button learns the first level for the point; the details then show that rank.
			TMPro.TextMeshProUGUI rank = details.transform.Find("CurrentRank").GetComponentInChildren<TMPro.TextMeshProUGUI>();
			string none = rank.text;
			DefaultButtonWidget purchase = details.transform.Find("Purchase").GetComponentInChildren<DefaultButtonWidget>();
			Assert.True(purchase.Interactable);
			Assert.Equal("Learn", purchase.GetComponentInChildren<TMPro.TextMeshProUGUI>()?.text);
			Press(purchase);
			GameStart.RunUntil(() => rank.text != none);
			Assert.Equal("Current rank: +5%", rank.text);
			Assert.Equal(0, Systems.Get<ElroRia.Millenium.Hero.HeroSystem>().AvailableSkillPoints);
			Assert.False(purchase.Interactable);
			Assert.Equal(0, player.Stats[580002]);
		}

		[Fact]
		public void SkillTreesResetButtonOpensTheResetItemsUseDialog_WhoseBuyButtonGivesTheSpentPointsBack()
		{
			PlayerState player = LogIn();
			var hero = Systems.Get<ElroRia.Millenium.Hero.HeroSystem>();
			// A hero skill point, spent on the first level of command.
			player.Stats[580002] = 1;
			EventsManager.SendEvent(new ElroRia.Millenium.PlayerProfile.PlayerStatsRequestEvent());
			GameStart.RunUntil(() => hero.AvailableSkillPoints == 1);
			EventsManager.SendEvent(new ElroRia.Millenium.Hero.Events.HeroSkillUpgradeEvent().Set(5901));
			GameStart.RunUntil(() => hero.AvailableSkillPoints == 0 && hero.HasPlayerSpentHeroPoints());
			EventsManager.SendEvent(new OpenScreenWithTabs().Set("HeroScreen", new HeroScreenParameters().Set("HeroSkillsTab")));
			DefaultButtonWidget reset = null;
			GameStart.RunUntil(() => (reset = Object.FindObjectOfType<HeroSkillTreeWidget>()?.transform.Find("Reset").GetComponentInChildren<DefaultButtonWidget>()) != null && reset.Interactable);
			Assert.Equal("Reset skills", reset.transform.Find("Text").GetComponent<StyledTextMeshProUgui>().Text);

			// The reset button opens the reset item's use dialog; with none held, its button buys one
			// (50 of the 100 gems) and resets: the point comes back.
			Press(reset);
			ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog use = null;
			GameStart.RunUntil(() => (use = Shown<ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog>()) != null && use.IsInitialized);
			Press(use.GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => hero.AvailableSkillPoints == 1 && !hero.HasPlayerSpentHeroPoints());
			Assert.Empty(player.HeroSkills);
			Assert.Equal(50, player.Stats[1]);
		}

		[Fact]
		public void HeroScreenOpenedAgain_ItsSkillTreeShowsOneResetButton()
		{
			LogIn();
			// Each visit's skill tree shows one reset button; the back button gives the screen back, its tree and button too.
			for (int visit = 0; visit < 3; visit++)
			{
				EventsManager.SendEvent(new OpenScreenWithTabs().Set("HeroScreen", new HeroScreenParameters().Set("HeroSkillsTab")));
				GameStart.RunUntil(() => Shown<HeroSkillTreeWidget>() != null);
				Assert.Single(Shown<HeroSkillTreeWidget>().transform.Find("Reset").GetComponentsInChildren<DefaultButtonWidget>());
				HeroScreen screen = Shown<HeroScreen>();
				Press(screen.GetComponentInLayoutSlot<ScreenTitleBarBase>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
				GameStart.RunUntil(() => !screen.IsInitialized);
			}
		}

		[Fact]
		public void ResearchTextLinkOpensItsDetailsScreen_WhoseTimedButtonStartsIt_ItsTaskCancelButtonCancelsIt_ItsInstantButtonEndsIt()
		{
			PlayerState player = LogIn();
			string link = TextLinkData.CreateLink(GoToType.GoToResearch, 4001);
			// Without a laboratory the link steers the player to a slot to build one instead.
			bool focused = false;
			EventsManager.AddListener<FocusCitySlotEvent>(e => focused = e.BuildingCharacteristicToFindSlotFor.Id == 3002);
			EventsManager.SendEvent(new TextLinkClickedEvent().Set(link));
			Assert.True(focused);
			Assert.Null(Shown<ResearchDetailsScreen>());

			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Laboratory, true));
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(2) == Laboratory);
			// A text's research link, clicked: the text link system sends its go-to event.
			EventsManager.SendEvent(new TextLinkClickedEvent().Set(link));
			GameStart.RunUntil(() => Shown<ResearchDetailsScreen>() != null);
			ResearchDetailsScreen screen = Shown<ResearchDetailsScreen>();
			Press(screen.transform.Find("Actions/Timed").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Task("RESEARCH") != null && Shown<ScreenTaskWidget>() != null);
			Assert.Equal(4700, player.Stats[Oxygen]);
			Assert.Single(player.ResearchTasks);

			// The header's task widget: its cancel button asks first; the dialog's confirm cancels.
			Press(Shown<ScreenTaskWidget>().transform.Find("Cancel").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<DialogWithLabel>() != null);
			Press(Shown<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => Task("RESEARCH") == null);
			Assert.Empty(player.ResearchTasks);
			Assert.Equal(4800, player.Stats[Oxygen]);

			// The instant button: the research is done at once for its cost and hard currency.
			double hardCurrency = player.Stats[HardCurrency];
			Press(screen.transform.Find("Actions/Instant").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Systems.Get<ResearchSystem>().DoesPlayerOwnResearchLevel(400101));
			Assert.Null(Task("RESEARCH"));
			Assert.Equal(hardCurrency - 10, player.Stats[HardCurrency]);
		}

		[Fact]
		public void UpgradedCommandCenterRaisesItsLevel_ARemovedBuildingLeavesItsSlot_TheCommandCenterStays()
		{
			PlayerState player = LogIn();
			var buildings = Systems.Get<MillenniumBuildingSystem>();

			// The upgrade tab's timed button: the slot's next level.
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(1, buildings.GetNextLevelBuildingId(1)));
			GameStart.RunUntil(() => Task("BUILDING") != null);
			Assert.Equal(300102, player.Buildings[1]);
			Assert.Equal(4500, player.Stats[Oxygen]);
			player.BuildingTasks[0].End = DateTime.UtcNow;
			Task("BUILDING").SecondsLeft = 0;
			GameStart.RunUntil(() => Task("BUILDING") == null && buildings.GetBuildingId(1) == 300102 && !buildings.IsBuildingUnderConstruction(1));

			EventsManager.SendEvent(new ConstructBuildingEvent().Set(3, Refinery, true));
			GameStart.RunUntil(() => buildings.GetBuildingId(3) == Refinery);
			// The building screen's manage tab: its destroy button, confirmed, removes the building.
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(3));
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.UI.Widgets.Screens.BuildingScreen>() != null && Object.FindObjectsOfType<ScreenTabButton>().Length == 3);
			Press(Object.FindObjectsOfType<ScreenTabButton>().Single(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text == "Manage").GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<BuildingManageTab>() != null && Shown<BuildingManageTab>().GetComponent<Canvas>().enabled);
			Press(Shown<BuildingManageTab>().transform.Find("Destroy").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<GenericDialog>() != null);
			Press(Shown<GenericDialog>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => !buildings.SlotHasBuilding(3) && Shown<BuildingManageTab>() == null);
			Assert.False(player.Buildings.ContainsKey(3));

			// A building the base must keep is refused with the error dialog: it stays on both sides.
			RunUntilErrorDialog(() => EventsManager.SendEvent(new RemoveBuildingEvent().Set(1)));
			Assert.Equal(300102, buildings.GetBuildingId(1));
			Assert.Equal(300102, player.Buildings[1]);
		}

		[Fact]
		public void ResearchSpedUpWithHardCurrencyEndsAtOnce_ACancelledOneGivesItsCostBack()
		{
			PlayerState player = LogIn();
			var research = Systems.Get<ResearchSystem>();
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Laboratory, true));
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(2) == Laboratory);

			research.StartResearch(4001, false);
			GameStart.RunUntil(() => Task("RESEARCH") != null);
			double hardCurrency = player.Stats[HardCurrency];
			EventsManager.SendEvent(new TimeSkipTaskEvent().Set(Task("RESEARCH"), null, true));
			GameStart.RunUntil(() => Task("RESEARCH") == null && research.DoesPlayerOwnResearchLevel(400101));
			Assert.Equal(hardCurrency - 10, player.Stats[HardCurrency]);

			// Refining needs mining level 1, owned now.
			research.StartResearch(4002, false);
			GameStart.RunUntil(() => Task("RESEARCH") != null);
			Assert.Equal(4800, player.Stats[Metal]);
			Task("RESEARCH").OnCancel();
			GameStart.RunUntil(() => Task("RESEARCH") == null);
			Assert.Equal(4900, player.Stats[Metal]);
			Assert.Empty(player.ResearchTasks);
			Assert.False(research.DoesPlayerOwnResearchLevel(400201));
		}

		[Fact]
		public void ASecondBuildingQueueRunsTwoConstructions_AFullQueueIsRefusedWithItsText_AnInstantOneIsBuilt()
		{
			PlayerState player = LogIn();
			var tasks = Systems.Get<ITaskSystem>();
			Assert.Equal(1, tasks.CountAvailableQueuesForType("BUILDING"));
			// The second queue entry's button (its stat on the boost screen): the day's queue bought and used.
			EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToConsumableUseBoostScreen, 2).SetParameters(SecondBuildingQueue));
			GameStart.RunUntil(() => Shown<ConsumableEntry>() != null);
			Object.FindObjectsOfType<ConsumableEntry>().Single(e => e.Model.ConsumableId == SecondBuildingQueueDay).transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			Press(Shown<ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => tasks.CountAvailableQueuesForType("BUILDING") == 2);
			Assert.Equal(50, player.Stats[HardCurrency]);

			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Laboratory));
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(3, Refinery));
			GameStart.RunUntil(() => tasks.CountTasksForType("BUILDING") == 2);
			Assert.Equal(0, tasks.CountAvailableQueuesForType("BUILDING"));

			RunUntilErrorDialog(() => EventsManager.SendEvent(new ConstructBuildingEvent().Set(4, Refinery)));
			GameStart.RunUntil(() => Shown<GenericDialog>() != null);
			Assert.Contains(Shown<GenericDialog>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Queue full");
			Assert.False(player.Buildings.ContainsKey(4));
			Assert.Equal(2, player.BuildingTasks.Count);

			// An instant construction takes no queue.
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(4, Refinery, true));
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(4) == Refinery);
			Assert.Equal(2, player.BuildingTasks.Count);
		}

		[Fact]
		public void WithASecondBuildingQueueFree_AConstructionTabShowsNoQueueFullLine_WithBothBusyItDoes()
		{
			LogIn();
			var tasks = Systems.Get<ITaskSystem>();
			EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToConsumableUseBoostScreen, 2).SetParameters(SecondBuildingQueue));
			GameStart.RunUntil(() => Shown<ConsumableEntry>() != null);
			Object.FindObjectsOfType<ConsumableEntry>().Single(e => e.Model.ConsumableId == SecondBuildingQueueDay).transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			Press(Shown<ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => tasks.CountAvailableQueuesForType("BUILDING") == 2);
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Laboratory));
			GameStart.RunUntil(() => tasks.CountTasksForType("BUILDING") == 1);

			// A queue is free: the refinery's construction tab lists its costs with no "queue is full" line, and builds it.
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(3));
			GameStart.RunUntil(() => Shown<BuildingListScreen>() != null);
			Shown<BuildingListScreen>().GetComponentsInChildren<BuildingEntry>().Single(e => e.GetWodId() == Refinery).GetButton().onClick.Invoke();
			GameStart.RunUntil(() => Shown<BuildingConstructionTab>() != null && Shown<RequirementListWidget>() != null);
			Assert.Null(Shown<TaskRequirementEntry>());
			Press(Shown<BuildingConstructionTab>().transform.Find("Actions/Timed").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => tasks.CountTasksForType("BUILDING") == 2);

			// Both queues busy: the next slot's construction tab shows the line, whose button offers the
			// free skip of the first task to end.
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(4));
			GameStart.RunUntil(() => Shown<BuildingListScreen>() != null);
			Shown<BuildingListScreen>().GetComponentsInChildren<BuildingEntry>().First().GetButton().onClick.Invoke();
			GameStart.RunUntil(() => Shown<TaskRequirementEntry>() != null && Shown<TaskRequirementEntry>().IsInitialized);
			Assert.Equal("Free", Shown<TaskRequirementEntry>().transform.Find("Action").GetComponentInChildren<TMPro.TMP_Text>()?.text);
		}

		[Fact]
		public void TheRefinerysProductionTabShowsItsHourlyIncomeWithTheProductionBoostsShare_AndItsCapacity()
		{
			LogIn();
			var buildings = Systems.Get<MillenniumBuildingSystem>();
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(2, Refinery, true));
			GameStart.RunUntil(() => buildings.GetBuildingId(2) == Refinery && !buildings.IsBuildingUnderConstruction(2));
			// The production boost's entry (its stat modifier on the boost screen): the hour's boost bought and used.
			EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToConsumableUseBoostScreen, 2).SetParameters(ProductionBoost));
			GameStart.RunUntil(() => Shown<ConsumableEntry>() != null);
			Object.FindObjectsOfType<ConsumableEntry>().Single(e => e.Model.ConsumableId == ProductionBoostHour).transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			Press(Shown<ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millennium.Buffs.MillenniumBuffsSystem>().ActiveBuffs.Count == 1);

			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(2));
			GameStart.RunUntil(() => Shown<BuildingUpgradeTab>() != null && Shown<BuildingUpgradeTab>().Visible);
			Press(Object.FindObjectsOfType<ScreenTabButton>().Single(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text == "Production").GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<ProductionEntry>() != null && Shown<BuildingProductionTab>().GetComponent<Canvas>().enabled);
			// Level 1's income (18,000 an hour) with the boost's 25%, and its capacity.
			string[] texts = Shown<BuildingProductionTab>().GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToArray();
			Assert.Contains("18,000 (+4500)", texts);
			Assert.Contains("6,000", texts);
		}

		[Fact]
		public void AnUnmetCostsGetMoreButtonOpensThePackScreen_WhosePackBoughtAndUsedMeetsTheCost()
		{
			PlayerState player = LogIn();
			// Oxygen spent down below the command centre's upgrade cost (500), as building and removing do.
			player.Stats[Oxygen] = 100;
			GameStart.StartAndLogIn(_server, _save);
			GameStart.RunUntil(() => Systems.Get<MillenniumBuildingSystem>().GetBuildingId(1) == 300101 && Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().GetStatValueById(Oxygen) == 100);
			EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(1));
			GameStart.RunUntil(() => Shown<BuildingUpgradeTab>() != null && Shown<BuildingUpgradeTab>().Visible && Shown<CostsAndBenefitsRequirementEntry>() != null);
			DefaultButtonWidget getMore = Object.FindObjectsOfType<CostsAndBenefitsRequirementEntry>().SelectMany(e => e.GetComponentsInChildren<DefaultButtonWidget>()).Single(b => b.Visible);
			Assert.Equal("Get more", getMore.GetComponentInChildren<TMPro.TMP_Text>()?.text);
			Press(getMore);
			// The pack screen shows the stock against the cost and lists the oxygen pack, bought and used at once.
			GameStart.RunUntil(() => Shown<ConsumableUseProgressionBar>() != null && Shown<ConsumableEntry>() != null);
			Assert.Contains(Shown<ConsumableUseProgressionBar>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "100/500");
			Object.FindObjectsOfType<ConsumableEntry>().Single(e => e.Model.ConsumableId == 3011).transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			Press(Shown<ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<ConsumableUsePackScreen>() == null);
			Assert.Equal(1100, player.Stats[Oxygen]);
			Assert.Equal(80, player.Stats[HardCurrency]);
			GameStart.RunUntil(() => Shown<BuildingUpgradeTab>().GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == "<color=#33CC33>1,100</color> / 500"));
		}

		[Fact]
		public void ABuiltRefineryProducesMetalOnTheServersClock_UpToItsCapacity()
		{
			PlayerState player = LogIn();
			EventsManager.SendEvent(new ConstructBuildingEvent().Set(3, Refinery, true));
			// The client is told the refinery's hourly 18,000 and capacity 6,000.
			var metal = Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().GetResourceModelByStatId(Metal);
			GameStart.RunUntil(() => metal.Production == 18000 && metal.Capacity == 6000);
			DateTime now = DateTime.UtcNow;
			_server.World.Clock = () => now.AddMinutes(2);
			GameStart.RunUntil(() => player.Stats[Metal] > 4950 + 600);
			Assert.True(player.Stats[Metal] < 6000);
			_server.World.Clock = () => now.AddHours(1);
			GameStart.RunUntil(() => player.Stats[Metal] == 6000);
		}
	}
}
