using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Equipment;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Hero;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.Hero.Events.HeroNameCustomization;
using ElroRia.Millenium.Hero.UI.Screens;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millenium.Scripts.Units.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.UI.Helpers.Events;
using ElroRia.Millenium.UI.Events.Dialog;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Millenium.Units.Widgets.Production;
using ElroRia.Millenium.Units.Widgets.Statistics;
using PELSALIA.Millennium.Crafting;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Widgets.Elements;
using PELSALIA.Millennium.Crafting.Widgets.Screens;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
using ElroRia.Millenium.Hero.UI.Widgets;
using GameServer;
using UnityEngine;
using Xunit;
using UnitsSystem = PELSALIA.Millennium.UnitsSystem;

namespace Millennium.Tests
{
	/// <summary>
	/// Units, traps and the hospital as Start brings their systems up, against the game-server
	/// stand-in on a free local port: the player's requests go out as the game's own events.
	/// </summary>
	[Collection("Engine")]
	public class UnitsTests : IDisposable
	{
		private const int Rifleman = 101, Rover = 102, TrainingGrounds = 300401, Hospital = 300501, Armory = 300701, TrapWorkshop = 300801, Mine = 201, HardCurrency = 1, Metal = 10, Oxygen = 11, TrainingCapacity = 1011002;

		private readonly string _save = Path.Combine(Path.GetTempPath(), "units-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Server _server = GameStart.StartServer();

		public void Dispose()
		{
			Engine.Reset();
			_server.Stop();
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		private PlayerState LogIn()
		{
			GameStart.StartAndLogIn(_server, _save);
			// The city scene that asks for the base after the login is not shipped: its event instead.
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().SlotHasBuilding(1));
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().GetStatById(TrainingCapacity) != null);
			return _server.World.Find(Systems.Get<PELSALIA.Millennium.AccountSystem>().PlayerId);
		}

		/// <summary>
		/// What a crate gave or a piece was taken apart for shows in the crafting system's item list;
		/// its entries' names are handed back and its close button closes it.
		/// </summary>
		private static string[] CloseTheItemList()
		{
			CraftingItemListDialog list = null;
			GameStart.RunUntil(() => (list = GameStart.Shown<CraftingItemListDialog>()) != null && list.GetComponentsInChildren<PELSALIA.Millennium.OneTimeRewardEntry>().All(e => e.IsInitialized));
			string[] names = list.GetComponentsInChildren<PELSALIA.Millennium.OneTimeRewardEntry>().Select(e => e.GetComponentInLayoutSlot<LabelWidget>("Description").GetComponent<StyledTextMeshProUgui>().Text).ToArray();
			GameStart.Press(list.GetComponentInLayoutSlot<DefaultButtonWidget>("CloseButton"));
			GameStart.RunUntil(() => !list.IsInitialized);
			return names;
		}

		private static ITask Task(string type) => Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType(type);

		/// <summary>
		/// Opens a screen as the game's buttons do and hands it back once it has shown.
		/// </summary>
		private static T OpenScreen<T>(GameEvent open) where T : Widget => OpenScreen<T>(() => EventsManager.SendEvent(open));

		private static T OpenScreen<T>(Action open) where T : Widget
		{
			T screen = null;
			Action<BeforeScreenActivateEvent> onScreen = e => screen = e.Screen as T;
			EventsManager.AddListener(onScreen);
			open();
			GameStart.RunUntil(() => screen != null && screen.IsInitialized);
			EventsManager.RemoveListener(onScreen);
			return screen;
		}

		/// <summary>The armory built in slot 2, as the base's answer tells, and its screen opened on its crafting tab.</summary>
		private static BuildingCraftingTab OpenTheArmorysCraftingTab(PlayerState player)
		{
			player.Buildings[2] = Armory;
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetBuildingId(2) == Armory);
			EventsManager.SendEvent(new ElroRia.Millenium.Buildings.Events.OpenBuildingScreenEvent().Set(2));
			BuildingCraftingTab tab = null;
			GameStart.RunUntil(() => (tab = GameStart.Shown<BuildingCraftingTab>()) != null && tab.GetComponentsInChildren<CraftingCategoryEntryWidget>().Length == 3);
			return tab;
		}

		/// <summary>
		/// With the queue busy, a production screen's train button opens the queue-full dialog,
		/// whose button opens the time-skip screen for the running task; its complete button is
		/// pressed.
		/// </summary>
		private static void SpeedUpTheRunningTaskFromTheTrainButton(Widget screen)
		{
			GameStart.Press(screen.GetComponentInLayoutSlot<DefaultButtonWidget>("TrainButton"));
			DialogWithLabel full = null;
			GameStart.RunUntil(() => (full = GameStart.Shown<DialogWithLabel>()) != null);
			GameStart.Press(full.GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => GameStart.Shown<ConsumableUseTimeSkipProgressionBar>() != null);
			GameStart.Press(GameStart.Shown<ConsumableUseTimeSkipProgressionBar>().transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>());
		}

		/// <summary>
		/// The building (built in slot 2) opens its screen, whose header lists the running task of
		/// its kind: the task's cancel button is pressed and confirmed.
		/// </summary>
		private static void CancelTheTaskFromTheBuildingScreensHeader<THeader>(PlayerState player, int building) where THeader : Widget
		{
			player.Buildings[2] = building;
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetBuildingId(2) == building);
			EventsManager.SendEvent(new ElroRia.Millenium.Buildings.Events.OpenBuildingScreenEvent().Set(2));
			ElroRia.Millenium.Tasks.Widgets.ScreenTaskWidget task = null;
			GameStart.RunUntil(() => (task = GameStart.Shown<THeader>()?.GetComponentInChildren<ElroRia.Millenium.Tasks.Widgets.ScreenTaskWidget>()) != null && task.IsInitialized);
			GameStart.Press(task.transform.Find("Cancel").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => GameStart.Shown<DialogWithLabel>() != null);
			GameStart.Press(GameStart.Shown<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
		}

		[Fact]
		public void TheUnitProductionScreenTrainsTheAmountOnItsSlider_ItsTrainButtonOffersToSpeedUpTheRunningTask()
		{
			PlayerState player = LogIn();
			var screen = OpenScreen<UnitDetailProductionScreen>(new OpenUnitProductionScreenEvent().Set(Rifleman));
			var title = screen.GetComponentInLayoutSlot<ScreenTitleBar>("TitleBar").GetComponentInLayoutSlot<LabelWidget>("Title");
			Assert.Equal("Rifleman", title.GetComponent<TMPro.TextMeshProUGUI>().text);

			screen.GetComponentInLayoutSlot<SliderWithInputField>("QuantitySlider").CurrentValue = 2;
			var train = screen.GetComponentInLayoutSlot<DefaultButtonWidget>("TrainButton");
			Assert.True(train.Interactable);
			train.GetButton().onClick.Invoke();
			GameStart.RunUntil(() => Task("UNIT") != null);
			Assert.Equal(5000 - 2 * 20, player.Stats[Metal]);
			Assert.Equal(2, player.UnitTasks[0].Amount);

			// The only training queue is busy: the train button offers to speed up the running
			// task, the time-skip screen's complete button ends it, and the units join the army.
			screen = OpenScreen<UnitDetailProductionScreen>(new OpenUnitProductionScreenEvent().Set(Rifleman));
			SpeedUpTheRunningTaskFromTheTrainButton(screen);
			GameStart.RunUntil(() => Systems.Get<UnitsSystem>().GetOwnedCount(Rifleman) == 2 && Task("UNIT") == null);
			Assert.Equal(2, player.Units[Rifleman]);
			Assert.True(player.Stats[HardCurrency] < 100);
			// Each rifleman adds its might, 3.
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().GetStatValueById(100205) == 6);
		}

		[Fact]
		public void TrainNowOnTheProductionScreenTrainsAtOncePayingHardCurrencyForTheTime()
		{
			PlayerState player = LogIn();
			var units = Systems.Get<UnitsSystem>();
			var screen = OpenScreen<UnitDetailProductionScreen>(new OpenUnitProductionScreenEvent().Set(Rifleman));
			screen.GetComponentInLayoutSlot<SliderWithInputField>("QuantitySlider").CurrentValue = 2;

			screen.GetComponentInLayoutSlot<DefaultButtonWidget>("TrainNowButton").GetButton().onClick.Invoke();
			GameStart.RunUntil(() => units.GetOwnedCount(Rifleman) == 2);
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Notifications.Widgets.GenericNotificationWidget>()?.transform.Find("Body").GetComponent<TMPro.TextMeshProUGUI>().text == "2 Rifleman trained");
			Assert.Equal(90, player.Stats[HardCurrency]); // a 5-minute skip's price buys the 12 seconds
			Assert.Equal(5000 - 2 * 20, player.Stats[Metal]);
			Assert.Empty(player.UnitTasks);
		}

		[Fact]
		public void TrainingAndTrapTasksScheduleDeviceRemindersWithTheirCountAndName()
		{
			PushNotifications.NativeNotifications.Reset();
			PlayerState player = LogIn();
			EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(new QuantityItemWod(Rifleman, 3L), false));
			GameStart.RunUntil(() => PushNotifications.NativeNotifications.Scheduled.Values.Any(n => n.Title == "Training complete" && n.Message == "3 Rifleman trained"));
			EventsManager.SendEvent(new TrapsConstructionEvent().Set(new QuantityItemWod(Mine, 2L), false));
			GameStart.RunUntil(() => PushNotifications.NativeNotifications.Scheduled.Values.Any(n => n.Title == "Traps built" && n.Message == "2 Mine built"));
			// Each kind keeps its own reminder: the traps' does not take the training's place.
			Assert.Contains(PushNotifications.NativeNotifications.Scheduled.Values, n => n.Message == "3 Rifleman trained");

			// The client asks for the base once, when the training's whole seconds run out, which
			// can be in the stand-in's last second of it: that one answer ends it, with its notice.
			player.UnitTasks[0].EndsAt = DateTime.UtcNow.AddSeconds(0.5);
			bool answered = false;
			Action<PELSALIA.Millennium.Tasks.ServerUnitTasksUpdatedEvent> onAnswer = e => answered |= e.IsListComplete;
			EventsManager.AddListener(onAnswer);
			EventsManager.SendEvent<UpdateUnitsInventoryEvent>(null);
			GameStart.RunUntil(() => answered);
			EventsManager.RemoveListener(onAnswer);
			Assert.Null(Task("UNIT"));
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Notifications.Widgets.GenericNotificationWidget>()?.transform.Find("Body").GetComponent<TMPro.TextMeshProUGUI>().text == "3 Rifleman trained");
		}

		[Fact]
		public void TheProductionScreensStatisticsButtonShowsTheUnitsStatsFromTheBalancing_ItsDismissButtonDismisses()
		{
			PlayerState player = LogIn();
			EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(new QuantityItemWod(Rifleman, 4L), true));
			GameStart.RunUntil(() => Systems.Get<UnitsSystem>().GetOwnedCount(Rifleman) == 4);
			var production = OpenScreen<UnitDetailProductionScreen>(new OpenUnitProductionScreenEvent().Set(Rifleman));

			var screen = OpenScreen<UnitStatisticsScreen>(() => production.GetComponentInLayoutSlot<DefaultButtonWidget>("StatisticsButton").GetButton().onClick.Invoke());
			string Text(Widget label) => label.GetComponent<TMPro.TextMeshProUGUI>().text;
			Assert.Equal("Rifleman", Text(screen.GetComponentInLayoutSlot<ScreenTitleBar>("TitleBar").GetComponentInLayoutSlot<LabelWidget>("Title")));
			var rows = new Dictionary<string, Widget>();
			foreach (var row in screen.GetComponentInLayoutSlot<EntryList>("StatDisplayList").GetComponentsInChildren<StatisticsDisplayEntry>())
				rows[Text(row.GetComponentInLayoutSlot<LabelWidget>("Label"))] = row.GetComponentInLayoutSlot<Widget>("Display");
			int Lit(string stat) => rows[stat].GetComponentsInChildren<UnityEngine.UI.Image>().Count(pip => pip.color.r == 1f);

			// Each stat as a share of the strongest unit's (rover: attack 25, speed 40): 2 pips and 8 more by the share.
			Assert.Equal("Infantry", Text((LabelWidget)rows["Class"]));
			Assert.Equal(2 + 3, Lit("Attack"));
			Assert.Equal(10, Lit("Speed"));
			Assert.Equal(10, rows["Health"].GetComponentsInChildren<UnityEngine.UI.Image>().Length);
			Assert.Equal("4", Text((LabelWidget)rows["Owned"]));
			Assert.Equal("12", Text((LabelWidget)rows["Power"]));

			// Its dismiss slider and button ask first; confirmed, the units leave the army and the screen closes.
			var dismiss = screen.GetComponentInLayoutSlot<UnitStatisticsDestroy>("DestroySlider");
			dismiss.GetComponentInLayoutSlot<SliderWithInputField>("Slider").CurrentValue = 3;
			dismiss.GetComponentInLayoutSlot<DefaultButtonWidget>("Button").GetButton().onClick.Invoke();
			DialogWithDynamicLabel dialog = null;
			GameStart.RunUntil(() => (dialog = GameStart.Shown<DialogWithDynamicLabel>()) != null);
			Assert.Equal("Dismiss 3 Rifleman? Power lost: 9", Text(dialog.GetComponentInLayoutSlot<LabelWidget>("Content")));
			dialog.GetComponentInLayoutSlot<DialogActionBar>("ActionBar").GetComponentInLayoutSlot<DefaultButtonWidget>("Affirmative").GetButton().onClick.Invoke();
			GameStart.RunUntil(() => Systems.Get<UnitsSystem>().GetOwnedCount(Rifleman) == 1 && !screen.gameObject.activeInHierarchy);
			Assert.Equal(1, player.Units[Rifleman]);
		}

		[Fact]
		public void TrainingCancelledFromTheTrainingGroundsScreenGivesTheCostBack_DismissedUnitsLeaveTheArmy()
		{
			PlayerState player = LogIn();
			var units = Systems.Get<UnitsSystem>();
			EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(new QuantityItemWod(Rifleman, 5L), false));
			GameStart.RunUntil(() => Task("UNIT") != null);

			CancelTheTaskFromTheBuildingScreensHeader<UnitProducerBuildingHeader>(player, TrainingGrounds);
			GameStart.RunUntil(() => Task("UNIT") == null);
			Assert.Equal(5000, player.Stats[Metal]);
			Assert.Empty(player.UnitTasks);

			EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(new QuantityItemWod(Rifleman, 4L), true));
			GameStart.RunUntil(() => units.GetOwnedCount(Rifleman) == 4);
			EventsManager.SendEvent(new UnitsDestroyEvent().Set(new QuantityItemWod(Rifleman, 3L)));
			GameStart.RunUntil(() => units.GetOwnedCount(Rifleman) == 1);
			Assert.Equal(1, player.Units[Rifleman]);
		}

		[Fact]
		public void TrapsAreBuiltFromTheirProductionScreen_SpedUpFromItsTrainButton_CancelledFromTheWorkshopScreen_ThenDestroyed()
		{
			PlayerState player = LogIn();
			var traps = Systems.Get<TrapsSystem>();
			player.Buildings[2] = TrapWorkshop;
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetBuildingId(2) == TrapWorkshop);

			// The console's GoTo opens the trap workshop on its traps tab, whose mine entry opens its
			// production screen.
			Opencoding.CommandHandlerSystem.CommandHandlers.Execute("GoTo GoToTrap 0", out string _);
			ElroRia.Millenium.Units.Widgets.Inventory.UnitInventoryUnitEntry mine = null;
			GameStart.RunUntil(() => (mine = GameStart.Shown<ElroRia.Millenium.Units.Widgets.Inventory.UnitInventoryUnitEntry>()) != null && mine.IsInitialized);
			var screen = OpenScreen<CombatAssetDetailProductionScreen>(() => GameStart.Press(mine.GetComponentInLayoutSlot<Widget>("Button")));
			screen.GetComponentInLayoutSlot<SliderWithInputField>("QuantitySlider").CurrentValue = 2;
			screen.GetComponentInLayoutSlot<DefaultButtonWidget>("TrainButton").GetButton().onClick.Invoke();
			GameStart.RunUntil(() => Task("TRAP") != null);
			Assert.Equal(4940, player.Stats[Metal]);

			// With the trap queue busy, the train button offers to speed up the running task.
			screen = OpenScreen<CombatAssetDetailProductionScreen>(new OpenTrapProductionScreenEvent().Set(Mine));
			SpeedUpTheRunningTaskFromTheTrainButton(screen);
			GameStart.RunUntil(() => traps.GetOwnedCount(Mine) == 2 && Task("TRAP") == null);
			Assert.Equal(4940, player.Stats[Metal]);

			// A trap being built is cancelled from the trap workshop's screen header, for its cost.
			EventsManager.SendEvent(new TrapsConstructionEvent().Set(new QuantityItemWod(Mine, 1L), false));
			GameStart.RunUntil(() => Task("TRAP") != null);
			CancelTheTaskFromTheBuildingScreensHeader<TrapProducerBuildingHeader>(player, TrapWorkshop);
			GameStart.RunUntil(() => Task("TRAP") == null);
			Assert.Equal(4940, player.Stats[Metal]);

			// The trap screen's statistics button opens the stats screen, whose destroy slider and
			// button, confirmed, destroy them.
			screen = OpenScreen<CombatAssetDetailProductionScreen>(new OpenTrapProductionScreenEvent().Set(Mine));
			var stats = OpenScreen<UnitStatisticsScreen>(() => GameStart.Press(screen.GetComponentInLayoutSlot<DefaultButtonWidget>("StatisticsButton")));
			var destroy = stats.GetComponentInLayoutSlot<UnitStatisticsDestroy>("DestroySlider");
			destroy.GetComponentInLayoutSlot<SliderWithInputField>("Slider").CurrentValue = 2;
			GameStart.Press(destroy.GetComponentInLayoutSlot<DefaultButtonWidget>("Button"));
			DialogWithDynamicLabel dialog = null;
			GameStart.RunUntil(() => (dialog = GameStart.Shown<DialogWithDynamicLabel>()) != null);
			Assert.Equal("Destroy 2 Mine? Power lost: 4", dialog.GetComponentInLayoutSlot<LabelWidget>("Content").GetComponent<StyledTextMeshProUgui>().Text);
			GameStart.Press(dialog.GetComponentInLayoutSlot<DialogActionBar>("ActionBar").AffirmativeButton);
			GameStart.RunUntil(() => traps.GetOwnedCount(Mine) == 0);
			Assert.Equal(0, PlayerState.Held(player.Traps, Mine));
		}

		[Fact]
		public void RequestsTheServerRefusesLeaveTheArmyAndResourcesAsTheyWere()
		{
			PlayerState player = LogIn();
			var units = Systems.Get<UnitsSystem>();
			player.Stats[Metal] = 30;

			// Each refused request is followed by one the server grants; the answers come in order.
			EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(new QuantityItemWod(Rifleman, 2L), false));
			EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(new QuantityItemWod(Rifleman, 1L), false));
			GameStart.RunUntil(() => Task("UNIT") != null);
			Assert.Equal(10, player.Stats[Metal]);

			// The only training queue is busy, and there is no unit to dismiss.
			EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(new QuantityItemWod(Rifleman, 1L), false));
			EventsManager.SendEvent(new UnitsDestroyEvent().Set(new QuantityItemWod(Rifleman, 1L)));
			Task("UNIT").OnCancel();
			GameStart.RunUntil(() => Task("UNIT") == null);
			Assert.Empty(player.UnitTasks);
			Assert.Equal(30, player.Stats[Metal]);
			Assert.Equal(0, units.GetOwnedCount(Rifleman));

			// An order above the training capacity (10), or traps beyond the trap capacity (10), is
			// refused with the error the client shows in its error dialog; the capacity itself trains.
			player.Stats[Metal] = 1000;
			var refused = GameStart.RunUntilEvent<OpenErrorDialog>(() => EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(new QuantityItemWod(Rifleman, 11L), false)));
			Assert.Equal(Com.Elroria.Millennium.Protobuf.ErrorCodes.UNKNOWN, refused.Code);
			GameStart.RunUntilEvent<OpenErrorDialog>(() => EventsManager.SendEvent(new TrapsConstructionEvent().Set(new QuantityItemWod(Mine, 11L), false)));
			EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(new QuantityItemWod(Rifleman, 10L), false));
			GameStart.RunUntil(() => Task("UNIT") != null);
			Assert.Equal(10, player.UnitTasks[0].Amount);
			Assert.Null(player.TrapTask);
			Assert.Equal(1000 - 10 * 20, player.Stats[Metal]);
		}

		[Fact]
		public void HeroIsCustomizedOnFirstViewThenRenamedFromTheCustomizeScreenWithTheRenameItem()
		{
			PlayerState player = LogIn();
			var hero = Systems.Get<HeroSystem>();

			// The hero screen asks for the hero; a hero not yet customized gets the default name and look.
			EventsManager.SendEvent<HeroQueryEvent>(null);
			GameStart.RunUntil(() => hero.HeroHasBeenCustomized);
			Assert.Equal("Abraham", hero.Name);
			Assert.Equal(5801, player.HeroVisualWodId);

			// Without the rename item, or with an empty name, the server refuses and the name stays.
			var refusals = new List<Com.Elroria.Millennium.Protobuf.ErrorMessage>();
			Action<HeroNameCustomizationResponseEvent> onAnswer = e => refusals.Add(e.Error);
			EventsManager.AddListener(onAnswer);
			EventsManager.SendEvent(new HeroNameCustomizationRequestEvent().Set("Ada", 3101, false));
			GameStart.RunUntil(() => refusals.Count == 1);
			player.AddConsumables(3101, 1);
			EventsManager.SendEvent(new HeroNameCustomizationRequestEvent().Set("", 3101, false));
			GameStart.RunUntil(() => refusals.Count == 2);
			EventsManager.RemoveListener(onAnswer);
			Assert.NotNull(refusals[0]);
			Assert.Equal(Com.Elroria.Millennium.Protobuf.ErrorCodes.EmptyName, refusals[1].Code);
			Assert.Equal("Abraham", hero.Name);

			// With the item held, at the next start (the login's inventory notice has the client ask for
			// the inventory): the hero profile's plus button opens the customize screen, whose rename
			// button opens the hero's rename dialog; the name typed there is the hero's.
			GameStart.StartAndLogIn(_server, _save);
			hero = Systems.Get<HeroSystem>();
			GameStart.RunUntil(() => Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(3101) == 1);
			OpenScreen<HeroScreen>(new OpenScreenWithTabs().Set("HeroScreen"));
			HeroProfileWidget profile = null;
			GameStart.RunUntil(() => (profile = GameStart.Shown<HeroProfileWidget>()) != null && hero.Name == "Abraham");   // the screen's hero query answered
			var customize = OpenScreen<ElroRia.Millenium.Hero.UI.Screens.HeroCustomize.HeroCustomizeScreen>(() => GameStart.Press(profile.GetComponentInLayoutSlot<DefaultButtonWidget>("Plus")));
			GameStart.Press(customize.GetComponentInLayoutSlot<Widget>("Content").GetComponentInLayoutSlot<DefaultButtonWidget>("RenameButton"));
			ElroRia.Millenium.Hero.UI.Screens.HeroRename.HeroRenameDialog dialog = null;
			GameStart.RunUntil(() => (dialog = GameStart.Shown<ElroRia.Millenium.Hero.UI.Screens.HeroRename.HeroRenameDialog>()) != null);
			Assert.Equal("Abraham", dialog.GetComponentInChildren<UnityEngine.UI.InputField>().text);
			dialog.GetComponentInChildren<UnityEngine.UI.InputField>().text = "Grace";
			GameStart.Press(dialog.GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => hero.Name == "Grace" && !dialog.IsInitialized);
			// Back on the hero screen, the profile shows the new name.
			GameStart.Press(customize.GetComponentInLayoutSlot<ScreenTitleBar>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
			GameStart.RunUntil(() => profile.isActiveAndEnabled);
			Assert.Equal("Grace", profile.GetComponentInLayoutSlot<LabelWidget>("HeroName").GetComponent<StyledTextMeshProUgui>().Text);
			Assert.Equal(0, player.ConsumableCount(3101));
		}

		[Fact]
		public void HeroCustomizeBuysTheMakeoverForTheNewLook_RefusedWithTooFewGems()
		{
			PlayerState player = LogIn();
			var hero = Systems.Get<HeroSystem>();
			OpenScreen<HeroScreen>(new OpenScreenWithTabs().Set("HeroScreen"));
			HeroProfileWidget profile = null;
			GameStart.RunUntil(() => (profile = GameStart.Shown<HeroProfileWidget>()) != null && hero.HeroHasBeenCustomized);
			// The profile's buttons read what they open: the customize screen, the makeover, the equipment inventory.
			Assert.Equal(new[] { "Customize hero", "Makeover", "Inventory" }, new[] { "Plus", "Customize", "EquipmentInventory" }.Select(s => profile.GetComponentInLayoutSlot<DefaultButtonWidget>(s).GetComponentInChildren<TMPro.TextMeshProUGUI>()?.text));
			// Customize opens the makeover screen; the second model, bought at its price (100 of the
			// new player's 100 gems), becomes the hero's look and the screen closes.
			Func<ElroRia.Millenium.Hero.UI.Screens.HeroMakeover.HeroMakeoverScreen> customize = () => OpenScreen<ElroRia.Millenium.Hero.UI.Screens.HeroMakeover.HeroMakeoverScreen>(() => GameStart.Press(profile.GetComponentInLayoutSlot<DefaultButtonWidget>("Customize")));
			var makeover = customize();
			makeover.GetComponentInChildren<HeroModelSelect>().HeroModelButtons[1].onClick.Invoke();
			GameStart.Press(makeover.GetComponentInLayoutSlot<DefaultButtonWidget>("Confirm"));
			GameStart.RunUntil(() => hero.VisualWodId == 5802 && !makeover.IsInitialized);
			Assert.Equal(new[] { 5802.0, 0 }, new[] { player.HeroVisualWodId, player.Stats[HardCurrency] });
			// With no gems left, the next change is refused on the device: the not-enough-gems dialog.
			makeover = customize();
			makeover.GetComponentInChildren<HeroModelSelect>().HeroModelButtons[0].onClick.Invoke();
			GameStart.Press(makeover.GetComponentInLayoutSlot<DefaultButtonWidget>("Confirm"));
			GameStart.RunUntil(() => GameStart.Shown<DialogWithLabel>()?.name == "InsufficientHardCurrencyDialog");
			Assert.Equal(5802, player.HeroVisualWodId);
		}

		[Fact]
		public void TheCustomizeScreensMakeoverOpensTheHerosMakeover_TheNewLookIsBought()
		{
			PlayerState player = LogIn();
			var hero = Systems.Get<HeroSystem>();
			OpenScreen<HeroScreen>(new OpenScreenWithTabs().Set("HeroScreen"));
			HeroProfileWidget profile = null;
			GameStart.RunUntil(() => (profile = GameStart.Shown<HeroProfileWidget>()) != null && hero.HeroHasBeenCustomized);
			// The profile's plus button opens the customize screen, whose makeover button opens the makeover screen as the
			// profile's customize button does: with no makeover item held, the second model is bought (the new player's 100 gems).
			var customize = OpenScreen<ElroRia.Millenium.Hero.UI.Screens.HeroCustomize.HeroCustomizeScreen>(() => GameStart.Press(profile.GetComponentInLayoutSlot<DefaultButtonWidget>("Plus")));
			var makeover = OpenScreen<ElroRia.Millenium.Hero.UI.Screens.HeroMakeover.HeroMakeoverScreen>(() => GameStart.Press(customize.GetComponentInLayoutSlot<Widget>("Content").GetComponentInLayoutSlot<DefaultButtonWidget>("MakeoverButton")));
			makeover.GetComponentInChildren<HeroModelSelect>().HeroModelButtons[1].onClick.Invoke();
			GameStart.Press(makeover.GetComponentInLayoutSlot<DefaultButtonWidget>("Confirm"));
			GameStart.RunUntil(() => hero.VisualWodId == 5802 && !makeover.IsInitialized);
			Assert.Equal(new[] { 5802.0, 0 }, new[] { player.HeroVisualWodId, player.Stats[HardCurrency] });
		}

		[Fact]
		public void HeroSkillsAreLearnedALevelForASkillPoint_ResetGivesThePointsBack()
		{
			PlayerState player = LogIn();
			var hero = Systems.Get<HeroSystem>();
			// The two mining levels researched at once in the laboratory give the hero 300 experience,
			// which reaches its levels 2 and 3, a skill point each: the level-up dialog's button opens
			// the hero screen, whose skills tab title counts the points left. The hero, asked for at the login, is at level 1.
			GameStart.RunUntil(() => hero.DisplayLevel == 1);
			player.Buildings[2] = 300202;
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetBuildingId(2) == 300202);
			Systems.Get<ElroRia.Millenium.Research.ResearchSystem>().StartResearch(4001, true);
			Systems.Get<ElroRia.Millenium.Research.ResearchSystem>().StartResearch(4001, true);
			Assets.ElroRia.Millenium.Scripts.Hero.UI.Widgets.HeroLevelUpDialog up = null;
			GameStart.RunUntil(() => (up = GameStart.Shown<Assets.ElroRia.Millenium.Scripts.Hero.UI.Widgets.HeroLevelUpDialog>()) != null && up.IsInitialized);
			Assert.Equal(2, hero.AvailableSkillPoints);
			Assert.Equal("Level 3!", up.GetComponentInChildren<DialogTitleBar>().GetComponentInChildren<StyledTextMeshProUgui>().Text);
			// The dialog's body shows the hero's portrait and its level and points.
			var body = up.GetComponentInLayoutSlot<Assets.ElroRia.Millenium.Scripts.Hero.UI.Widgets.HeroLevelUpDialogContent>("Content");
			GameStart.RunUntil(() => body.GetComponentInChildren<ImageMoonshots>().sprite != null);
			Assert.Equal("icon_hero_" + hero.VisualWodId, body.GetComponentInChildren<ImageMoonshots>().sprite.name);
			Assert.Equal("Your hero has reached level 3. Skill points to spend: 2", body.GetComponentInChildren<TextMoonshots>().text);
			Func<int> commandLevel = () => hero.HeroSkills.Find(s => s.CharacteristicWodId == 5901)?.LevelWodId ?? 0;
			var tab = OpenScreen<HeroScreen>(() => GameStart.Press(up.GetComponentInChildren<DialogActionBar>().AffirmativeButton)).GetComponentsInChildren<ScreenTabButton>()[1].GetComponentInChildren<StyledTextMeshProUgui>();

			// The Stats tab lists the bonuses the hero's skills apply: none learned, the attack at nothing.
			Assert.Equal("Skills (2 points)", tab.Text);
			GameStart.Press(GameStart.Shown<HeroScreen>().GetComponentsInChildren<ScreenTabButton>()[2].GetComponentInChildren<ExpandingButton>());
			Func<string[]> stats = () => Array.ConvertAll(GameStart.Shown<ElroRia.Millenium.Hero.UI.Tabs.HeroStatsTab>()?.GetComponentsInChildren<ElroRia.Millenium.PlayerProfile.PlayerProfileStatEntry>() ?? new ElroRia.Millenium.PlayerProfile.PlayerProfileStatEntry[0],
				e => string.Join(" ", Array.ConvertAll(e.GetComponentsInChildren<TMPro.TMP_Text>(), t => t.text)));
			GameStart.RunUntil(() => stats().Length == 1);
			Assert.Equal(new[] { "Attack " + Systems.Get<ElroRia.Millenium.Localization.MillenniumLocalizationSystem>().FormattedNumber(0, "percent") }, stats());

			// The skill details' upgrade button sends this event; the last level has no further one.
			EventsManager.SendEvent(new HeroSkillUpgradeEvent().Set(5901));
			GameStart.RunUntil(() => commandLevel() == 5911);
			GameStart.RunUntil(() => stats()[0] == "Attack +5%");
			EventsManager.SendEvent(new HeroSkillUpgradeEvent().Set(5901));
			EventsManager.SendEvent(new HeroSkillUpgradeEvent().Set(5901));
			GameStart.RunUntil(() => commandLevel() == 5912 && hero.AvailableSkillPoints == 0 && tab.Text == "Skills (0 points)");
			GameStart.RunUntil(() => stats()[0] == "Attack +10%");
			EventsManager.SendEvent<HeroQueryEvent>(null);
			GameStart.RunUntil(() => hero.IsSkillLevelObtained(5912));

			// The skill reset item takes every level back for its points.
			player.AddConsumables(3102, 1);
			EventsManager.SendEvent(new HeroSkillResetAllEvent().Set(3102, false));
			GameStart.RunUntil(() => commandLevel() == 0 && hero.AvailableSkillPoints == 2);
			GameStart.RunUntil(() => stats()[0] != "Attack +10%");
			Assert.Equal(new[] { "Attack " + Systems.Get<ElroRia.Millenium.Localization.MillenniumLocalizationSystem>().FormattedNumber(0, "percent") }, stats());
			Assert.Empty(player.HeroSkills);
			Assert.Equal(0, player.ConsumableCount(3102));
		}

		[Fact]
		public void EquipmentBeingCraftedIsCancelledForItsMaterialsAndCost()
		{
			PlayerState player = LogIn();
			var crafting = Systems.Get<CraftingSystem>();
			player.Materials[501] = 2;

			EventsManager.SendEvent(new ManufactureEquipmentEvent().Set(401, new List<int> { 501, 501 }, false));
			GameStart.RunUntil(() => crafting.CurrentTask != null);
			Assert.Equal(4900, player.Stats[Metal]);
			Assert.Equal(0, PlayerState.Held(player.Materials, 501));

			// The armory's screen header lists the craft: its cancel button, confirmed, cancels it.
			CancelTheTaskFromTheBuildingScreensHeader<ArmoryBuildingHeader>(player, Armory);
			GameStart.RunUntil(() => player.Crafting == null && crafting.CurrentTask == null);
			Assert.Equal(5000, player.Stats[Metal]);
			Assert.Equal(2, player.Materials[501]);

			// With the equipment inventory full nothing more is made; the stats asked next come after
			// the refusal.
			player.Stats[8302] = 0;
			EventsManager.SendEvent(new ManufactureEquipmentEvent().Set(401, new List<int> { 501, 501 }, false));
			player.Stats[Metal] = 999;
			EventsManager.SendEvent(new ElroRia.Millenium.PlayerProfile.PlayerStatsRequestEvent());
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().GetStatValueById(Metal) == 999);
			Assert.Null(player.Crafting);
			Assert.Null(crafting.CurrentTask);
			Assert.Equal(2, player.Materials[501]);
		}

		[Fact]
		public void ATimedCraftsEndIsReportedByMail_ItsGoToOpensTheEquipmentListOnWhatWasMade()
		{
			PlayerState player = LogIn();
			var crafting = Systems.Get<CraftingSystem>();
			player.Materials[501] = 2;
			EventsManager.SendEvent(new ManufactureEquipmentEvent().Set(401, new List<int> { 501, 501 }, false));
			GameStart.RunUntil(() => crafting.CurrentTask != null);

			// At its end the crafting report arrives and the inventory notice brings what was made.
			player.Crafting.EndsAt = DateTime.UtcNow;
			var mails = Systems.Get<ElroRia.Millenium.Mail.MailSystem>();
			GameStart.RunUntil(() => mails.GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 1 && crafting.GetPlayerOwnedEquipmentAmount() == 1 && crafting.CurrentTask == null);
			Assert.Equal("Manufacturing complete", mails.GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report)[0].HeaderLine0Text);

			// Opened from the mails screen, its details show the equipment; its go-to button opens the
			// equipment list of its slot on it.
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>().transform.Find("HudMailButton").GetComponent<ExpandingButton>());
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailEntry>() != null);
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailEntry>().GetComponentInChildren<DefaultButtonWidget>());
			CraftingEquipmentEntry made = null;
			GameStart.RunUntil(() => (made = GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailDetailsReportWidget>()?.GetComponentInChildren<CraftingEquipmentEntry>()) != null && made.IsInitialized);
			Assert.Equal("Common Rifle", made.transform.Find("Name").GetComponentInChildren<StyledTextMeshProUgui>().Text);
			DefaultButtonWidget goTo = GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailDetailsScreen>().GetComponentInLayoutSlot<DefaultButtonWidget>("GoTo");
			Assert.Equal("Go to", goTo.GetComponentInChildren<TMPro.TMP_Text>()?.text);
			var list = OpenScreen<CraftingEquipmentInventoryListScreen>(() => GameStart.Press(goTo));
			Assert.Equal(player.Equipment.Keys.Single(), list.Model.SelectedItemId);
			Assert.True(list.GetComponentInLayoutSlot<DefaultButtonWidget>("EquipButton").Visible);
		}

		[Fact]
		public void WoundedUnitsAreRevivedFromTheHospitalScreenForTheirHealingCost_ItsHeaderCancelsAHealForItsCost()
		{
			PlayerState player = LogIn();
			var units = Systems.Get<UnitsSystem>();
			// The hospital's construction, cancelled from its screen's header, gives its cost back.
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(2, Hospital));
			GameStart.RunUntil(() => Task("BUILDING") != null);
			Assert.Equal(4900, player.Stats[Oxygen]);
			CancelTheTaskFromTheBuildingScreensHeader<ElroRia.Millenium.Scripts.Units.Widgets.Hospital.HospitalBuildingHeader>(player, Hospital);
			GameStart.RunUntil(() => Task("BUILDING") == null);
			Assert.Equal(5000, player.Stats[Oxygen]);
			EventsManager.SendEvent(new UnitsRecruitmentEvent().Set(new QuantityItemWod(Rifleman, 6L), true));
			player.Buildings[2] = Hospital;
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => units.GetOwnedCount(Rifleman) == 6 && Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetBuildingId(2) == Hospital);
			// An enemy's 5 units attack the base: its 6 beat them and keep the 1 the enemy did not match;
			// the 5 lost are wounded and wait in the hospital.
			PlayerState enemy = _server.World.Register("device-2", null, "secret", "en", "US");
			var raid = _server.World.SendMarch(enemy, Com.Elroria.Millennium.Protobuf.Marches.MarchType.Attack, _server.World.BaseOf(player).Position, _server.World.BaseOf(player).Id, new List<Quantity> { new Quantity { WodId = Rifleman, Amount = 5 } });
			_server.World.Clock = () => DateTime.UtcNow.AddSeconds(raid.Seconds);
			GameStart.RunUntil(() => units.GetHospitalizedCount(Rifleman) == 5 && units.GetOwnedCount(Rifleman) == 1);
			long metal = (long)player.Stats[Metal];

			// The hospital's screen opens on its wounded tab: a unit's entry opens its revive screen,
			// whose queue button puts the slider's amount in the tab's selection; the tab's heal
			// button revives the selection as a task.
			EventsManager.SendEvent(new ElroRia.Millenium.Buildings.Events.OpenBuildingScreenEvent().Set(2));
			ElroRia.Millenium.Units.Widgets.Hospital.BuildingHospitalReviveTab tab = null;
			GameStart.RunUntil(() => (tab = GameStart.Shown<ElroRia.Millenium.Units.Widgets.Hospital.BuildingHospitalReviveTab>()) != null);
			var wounded = tab.GetComponentInChildren<ElroRia.Millenium.Units.Widgets.Inventory.UnitInventoryUnitEntry>();
			var heal = tab.GetComponentInLayoutSlot<DefaultButtonWidget>("Time");
			Assert.False(heal.Interactable);
			var revive = OpenScreen<ElroRia.Millenium.Units.Widgets.Hospital.UnitReviveScreen>(() => GameStart.Press(wounded.GetComponentInLayoutSlot<Widget>("Button")));
			revive.GetComponentInLayoutSlot<SliderWithInputField>("QuantitySlider").CurrentValue = 3;
			GameStart.Press(revive.GetComponentInLayoutSlot<DefaultButtonWidget>("Queue"));
			GameStart.RunUntil(() => heal.isActiveAndEnabled && heal.Interactable);
			Assert.Equal("3", wounded.GetComponentInLayoutSlot<LabelWidget>("ReviveCount").GetComponent<StyledTextMeshProUgui>().Text);
			// The tab's cost lines read what the server takes.
			Assert.Contains("15", tab.GetComponentInChildren<ElroRia.Millenium.GameResources.Widgets.Cost.ResourceCostsDisplay>().GetComponentsInChildren<StyledTextMeshProUgui>().Select(t => t.Text));
			GameStart.Press(heal);
			GameStart.RunUntil(() => units.CurrentHospitalTask != null);
			Assert.Equal(metal - 3 * 5, player.Stats[Metal]);

			// The hospital screen's header lists the heal, whose cancel there gives its cost back: the
			// units are wounded again, counted against the hospital's capacity.
			CancelTheTaskFromTheBuildingScreensHeader<ElroRia.Millenium.Scripts.Units.Widgets.Hospital.HospitalBuildingHeader>(player, Hospital);
			GameStart.RunUntil(() => units.CurrentHospitalTask == null);
			Assert.Equal(metal, player.Stats[Metal]);
			Assert.Equal(5, PlayerState.Held(player.Hospitalized, Rifleman));
			Assert.Equal("Wounded: 5/50", GameStart.Shown<ElroRia.Millenium.Scripts.Units.Widgets.Hospital.HospitalCapacityBar>().GetComponentInLayoutSlot<LabelWidget>("Label").GetComponent<StyledTextMeshProUgui>().Text);
			// A wounded Rover beside them, which the Riflemen's heals leave listed.
			PlayerState.Add(player.Hospitalized, Rover, 1);
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => units.GetHospitalizedCount(Rover) == 1);
			EventsManager.SendEvent(new UnitsRevivalEvent().Set(new List<QuantityItemWod> { new QuantityItemWod(Rifleman, 3L) }, false));
			GameStart.RunUntil(() => units.CurrentHospitalTask != null);

			// Sped up with hard currency: the revived units are back in the army.
			double hardCurrency = player.Stats[HardCurrency];
			EventsManager.SendEvent(new UnitsRevivalTimeSkipEvent().Set(new List<QuantityItemWod>(), true, false));
			GameStart.RunUntil(() => units.GetOwnedCount(Rifleman) == 4);
			Assert.Equal(hardCurrency - 10, player.Stats[HardCurrency]);
			Assert.Equal(2, PlayerState.Held(player.Hospitalized, Rifleman));
			Assert.Equal(new[] { Rifleman, Rover }, units.GetHospitalizedUnits().OrderBy(id => id));
			// Healed at once, the last Riflemen leave the wounded list; the Rover stays.
			EventsManager.SendEvent(new UnitsRevivalEvent().Set(new List<QuantityItemWod> { new QuantityItemWod(Rifleman, 2L) }, true));
			GameStart.RunUntil(() => units.GetOwnedCount(Rifleman) == 6);
			Assert.Equal(new[] { Rover }, units.GetHospitalizedUnits());
			// The Rover, its type's only wounded: its revive screen shows 1 and its cost, its queue
			// queues 1, and Heal now heals it.
			wounded = GameStart.Shown<ElroRia.Millenium.Units.Widgets.Hospital.BuildingHospitalReviveTab>().GetComponentInChildren<ElroRia.Millenium.Units.Widgets.Inventory.UnitInventoryUnitEntry>();
			revive = OpenScreen<ElroRia.Millenium.Units.Widgets.Hospital.UnitReviveScreen>(() => GameStart.Press(wounded.GetComponentInLayoutSlot<Widget>("Button")));
			Assert.Equal("1", revive.GetComponentInLayoutSlot<SliderWithInputField>("QuantitySlider").GetComponentInChildren<UnityEngine.UI.InputField>().text);
			Assert.Contains("10", revive.GetComponentInChildren<ElroRia.Millenium.GameResources.Widgets.Cost.ResourceCostsDisplay>().GetComponentsInChildren<StyledTextMeshProUgui>().Select(t => t.Text));
			GameStart.Press(revive.GetComponentInLayoutSlot<DefaultButtonWidget>("Queue"));
			var healNow = GameStart.Shown<ElroRia.Millenium.Units.Widgets.Hospital.BuildingHospitalReviveTab>().GetComponentInLayoutSlot<DefaultButtonWidget>("Instant");
			GameStart.RunUntil(() => healNow.isActiveAndEnabled && healNow.Interactable);
			Assert.Equal("1", wounded.GetComponentInLayoutSlot<LabelWidget>("ReviveCount").GetComponent<StyledTextMeshProUgui>().Text);
			GameStart.Press(healNow);
			GameStart.RunUntil(() => units.GetOwnedCount(Rover) == 1);
			Assert.Empty(units.GetHospitalizedUnits());
		}

		[Fact]
		public void AHealingsDeviceReminderNamesAllItsUnits_ALoginDuringItListsThemWounded_ItsEndNoticesNameEach()
		{
			PushNotifications.NativeNotifications.Reset();
			PlayerState player = LogIn();
			PlayerState.Add(player.Hospitalized, Rifleman, 4);
			EventsManager.SendEvent(new UnitsRevivalEvent().Set(new List<QuantityItemWod> { new QuantityItemWod(Rifleman, 4L) }, false));
			GameStart.RunUntil(() => Systems.Get<UnitsSystem>().CurrentHospitalTask != null);
			Assert.Equal("4 Rifleman healed", PushNotifications.NativeNotifications.Scheduled[(int)ElroRia.Moonshots.Millenium.Notifications.LocalNotificationType.HOSPITAL].Message);

			// Logged in again during the heal: the base's answer lists the units being healed.
			GameStart.StartAndLogIn(_server, _save);
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => Systems.Get<UnitsSystem>().CurrentHospitalTask != null);
			Assert.Equal(4, Systems.Get<UnitsSystem>().GetHospitalizedCount(Rifleman));

			EventsManager.SendEvent(new UnitsRevivalTimeSkipEvent().Set(new List<QuantityItemWod>(), true, false));
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Notifications.Widgets.GenericNotificationWidget>()?.transform.Find("Body").GetComponent<TMPro.TextMeshProUGUI>().text == "4 Rifleman healed");
		}

		[Fact]
		public void EquipmentCraftedIsWornByTheHeroThenDisassembledForItsMaterials()
		{
			PlayerState player = LogIn();
			var crafting = Systems.Get<CraftingSystem>();
			player.AddConsumables(601, 1);
			// What the inventory notice sends.
			Systems.Get<ElroRia.Moonshots.CoreNetwork.ISendCommand>().SendCommand(new ElroRia.Millenium.Network.Commands.UpdatePlayerInventoryCommand());
			GameStart.RunUntil(() => Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(601) == 1);

			// The armory's screen opens on its crafting tab: its manufacture entry opens the sets
			// menu, whose set entry opens the set's blueprint list; a blueprint's button opens its
			// details, whose timed button crafts it from the materials held.
			BuildingCraftingTab tab = OpenTheArmorysCraftingTab(player);
			// The category entries' buttons read Open, a blueprint's reads Manufacture.
			Assert.Equal("Open", tab.GetComponentInChildren<CraftingCategoryEntryWidget>().GetComponentInLayoutSlot<DefaultButtonWidget>("Select").transform.Find("Text").GetComponent<StyledTextMeshProUgui>().Text);
			var sets = OpenScreen<CraftingCategorySetsListScreen>(() => GameStart.Press(tab.GetComponentInChildren<CraftingCategoryEntryWidget>().GetComponentInLayoutSlot<DefaultButtonWidget>("Select")));
			CraftingCategoryEntryWidget infantry = null;
			GameStart.RunUntil(() => (infantry = sets.GetComponentInChildren<CraftingCategoryEntryWidget>()) != null && infantry.IsInitialized);
			Assert.Equal("Open", infantry.GetComponentInLayoutSlot<DefaultButtonWidget>("Select").transform.Find("Text").GetComponent<StyledTextMeshProUgui>().Text);
			var blueprints = OpenScreen<CraftingEquipmentManufactureListScreen>(() => GameStart.Press(infantry.GetComponentInLayoutSlot<DefaultButtonWidget>("Select")));
			GameStart.RunUntil(() => GameStart.Shown<CraftingEquipmentBlueprintEntry>() != null);
			Assert.Equal("Manufacture", GameStart.Shown<CraftingEquipmentBlueprintEntry>().GetComponentInLayoutSlot<DefaultButtonWidget>("Manufacture").transform.Find("Text").GetComponent<StyledTextMeshProUgui>().Text);
			var details = OpenScreen<CraftingEquipmentBlueprintDetailScreen>(() => GameStart.Press(GameStart.Shown<CraftingEquipmentBlueprintEntry>().GetComponentInLayoutSlot<DefaultButtonWidget>("Manufacture")));
			var timed = details.GetComponentInLayoutSlot<DefaultButtonWidget>("Timed");
			Assert.False(timed.Interactable);
			// Without steel, a material slot's picker offers only its add-more entry, which opens the
			// family's material crates; the steel crate picked there is opened by the use input's
			// button and gives two steel, which fill the blueprint's slots.
			GameStart.Press(details.GetComponentInChildren<CraftingEquipmentBlueprintMaterialEntry>());
			CraftingItemEntry addMore = null;
			GameStart.RunUntil(() => (addMore = details.GetComponentInLayoutSlot<Widget>("MaterialSelection").GetComponentInChildren<CraftingItemEntry>()) != null && addMore.IsInitialized);
			var crates = OpenScreen<CraftingMaterialCratesScreen>(() => GameStart.Press(addMore));
			CraftingItemEntry crate = null;
			GameStart.RunUntil(() => (crate = crates.GetComponentInChildren<CraftingItemEntry>()) != null && crate.IsInitialized);
			Assert.Equal("Steel crate", crate.transform.Find("Filled/Name").GetComponent<StyledTextMeshProUgui>().Text);
			Assert.Equal("Metal crates", crates.GetComponentInChildren<PELSALIA.Millennium.SectionTitleWithRightText>().GetComponentInLayoutSlot<LabelWidget>("Title").GetComponent<StyledTextMeshProUgui>().Text);
			GameStart.Press(crate);
			GameStart.Press(crates.GetComponentInLayoutSlot<ConsumableUseInput>("UseInput").GetComponentInLayoutSlot<DefaultButtonWidget>("Use"));
			GameStart.RunUntil(() => crafting.GetOwnedMaterialAmountById(501) == 2);
			Assert.Equal(new[] { "Common Steel" }, CloseTheItemList());
			// With no crate left, the family's section tells so.
			GameStart.RunUntil(() => crates.GetComponentInChildren<PELSALIA.Millennium.UI.Widgets.Shared.ItemsGridWithSectionTitleListEntry>()?.GetComponentInLayoutSlot<LabelWidget>("Empty")?.GetComponent<StyledTextMeshProUgui>().Text == "You hold no metal crates.");
			GameStart.Press(crates.GetComponentInLayoutSlot<ScreenTitleBar>("TitleBar").GetComponentInLayoutSlot<Widget>("Back"));
			GameStart.RunUntil(() => details.isActiveAndEnabled && timed.Interactable);
			Assert.Equal(0, player.ConsumableCount(601));
			GameStart.Press(timed);
			GameStart.RunUntil(() => crafting.CurrentTask != null && !blueprints.IsInitialized);
			Assert.Equal("Common Rifle", crafting.CurrentTask.Name);
			Assert.Equal(0, PlayerState.Held(player.Materials, 501));
			Assert.Equal(4900, player.Stats[Metal]);
			EventsManager.SendEvent(new CraftingTimeSkipRequestEvent { TaskId = crafting.CurrentTask.UniqueIdPerType, UseHardCurrency = true });
			// At the next start the login's inventory query brings the equipment held.
			GameStart.StartAndLogIn(_server, _save);
			crafting = Systems.Get<CraftingSystem>();
			GameStart.RunUntil(() => crafting.GetPlayerOwnedEquipmentAmount() == 1);
			Equipment rifle = crafting.GetPlayerOwnedEquipmentSortedByMight()[0];
			Assert.Equal(401, rifle.EquipmentSpec.LevelWodId);

			// The HUD's hero button opens the hero screen on its profile tab; the profile's weapon slot
			// opens the slot's inventory list, whose button equips the picked item, then turns to unequip.
			OpenScreen<HeroScreen>(new OpenScreenWithTabs().Set("HeroScreen"));
			HeroEquipmentEntry weapon = null;
			GameStart.RunUntil(() => (weapon = GameStart.Shown<HeroEquipmentEntry>()) != null);
			Func<bool> weaponShown = () => weapon.transform.Find("FlavorIcon").gameObject.activeSelf;
			Assert.False(weaponShown());
			var screen = OpenScreen<CraftingEquipmentInventoryListScreen>(() => GameStart.Press(weapon));
			var entry = UnityEngine.Object.FindObjectOfType<PELSALIA.Millennium.Crafting.Widgets.Elements.CraftingEquipmentEntry>();
			entry.GetComponentInLayoutSlot<DefaultButtonWidget>("SelectButton").GetButton().onClick.Invoke();
			var equip = screen.GetComponentInLayoutSlot<DefaultButtonWidget>("EquipButton");
			Assert.True(equip.Visible);
			equip.GetButton().onClick.Invoke();
			GameStart.RunUntil(() => crafting.IsEquipmentEquipped(rifle.Id));
			Assert.Equal(new[] { rifle.Id }, player.HeroEquipment);
			Assert.True(weapon.Model.LevelWodId == 401 && weaponShown());
			GameStart.RunUntil(() => equip.transform.Find("Text").GetComponent<StyledTextMeshProUgui>().Text == "Unequip");
			// Worn equipment is not taken apart.
			EventsManager.SendEvent(new DisassembleEquipmentRequestEvent().Set(rifle.Id, 0, false));
			equip.GetButton().onClick.Invoke();
			GameStart.RunUntil(() => !crafting.IsEquipmentEquipped(rifle.Id) && !weaponShown());
			Assert.True(player.Equipment.ContainsKey(rifle.Id));

			// The break button asks first; confirmed, the piece is taken apart for its materials.
			GameStart.Press(screen.GetComponentInLayoutSlot<DefaultButtonWidget>("BreakButton"));
			DisassembleEquipmentDialog breakDown = null;
			GameStart.RunUntil(() => (breakDown = GameStart.Shown<DisassembleEquipmentDialog>()) != null);
			GameStart.Press(breakDown.GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => crafting.GetOwnedMaterialAmountById(501) == 2 && !breakDown.IsInitialized);
			Assert.Empty(player.Equipment);
			Assert.Equal(new[] { "Common Steel" }, CloseTheItemList());
		}

		[Fact]
		public void MaterialsPickedOnABlueprintStayPickedWhileEnoughAreHeld_WhenTheMaterialsHeldChange()
		{
			PlayerState player = LogIn();
			var crafting = Systems.Get<CraftingSystem>();
			// Two common and two fine steel held, and a rifle crate.
			PlayerState.Add(player.Materials, 501, 2);
			PlayerState.Add(player.Materials, 502, 2);
			player.AddConsumables(602, 1);
			// What the inventory notice sends.
			Systems.Get<ElroRia.Moonshots.CoreNetwork.ISendCommand>().SendCommand(new ElroRia.Millenium.Network.Commands.UpdatePlayerInventoryCommand());
			GameStart.RunUntil(() => crafting.GetOwnedMaterialAmountById(502) == 2 && Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(602) == 1);

			BuildingCraftingTab tab = OpenTheArmorysCraftingTab(player);
			var sets = OpenScreen<CraftingCategorySetsListScreen>(() => GameStart.Press(tab.GetComponentInChildren<CraftingCategoryEntryWidget>().GetComponentInLayoutSlot<DefaultButtonWidget>("Select")));
			CraftingCategoryEntryWidget infantry = null;
			GameStart.RunUntil(() => (infantry = sets.GetComponentInChildren<CraftingCategoryEntryWidget>()) != null && infantry.IsInitialized);
			OpenScreen<CraftingEquipmentManufactureListScreen>(() => GameStart.Press(infantry.GetComponentInLayoutSlot<DefaultButtonWidget>("Select")));
			GameStart.RunUntil(() => GameStart.Shown<CraftingEquipmentBlueprintEntry>() != null);
			var details = OpenScreen<CraftingEquipmentBlueprintDetailScreen>(() => GameStart.Press(GameStart.Shown<CraftingEquipmentBlueprintEntry>().GetComponentInLayoutSlot<DefaultButtonWidget>("Manufacture")));

			// The blueprint's two steel slots are filled with the fine steel; the player picks the common
			// steel in each slot's picker.
			foreach (CraftingEquipmentBlueprintMaterialEntry slot in details.GetComponentsInChildren<CraftingEquipmentBlueprintMaterialEntry>())
			{
				GameStart.Press(slot);
				CraftingItemEntry common = null;
				GameStart.RunUntil(() => (common = details.GetComponentInLayoutSlot<Widget>("MaterialSelection").GetComponentsInChildren<CraftingItemEntry>()
					.FirstOrDefault(e => e.IsInitialized && e.transform.Find("Filled/Name").GetComponent<StyledTextMeshProUgui>().Text == "Common Steel")) != null);
				GameStart.Press(common);
			}

			// A rifle crate opened meanwhile changes the crafting inventory: the two common steel picked
			// are still held, so both picks stay and are what the timed crafting spends.
			EventsManager.SendEvent(new CraftingUseEquipmentCrateRequestEvent().Set(602, 1));
			Assert.Equal(new[] { "Rifle" }, CloseTheItemList());
			var timed = details.GetComponentInLayoutSlot<DefaultButtonWidget>("Timed");
			GameStart.RunUntil(() => timed.Interactable);
			GameStart.Press(timed);
			GameStart.RunUntil(() => player.Crafting != null);
			Assert.Equal(new[] { 501, 501 }, player.Crafting.Materials);
			Assert.Equal(new long[] { 0, 2 }, new[] { PlayerState.Held(player.Materials, 501), PlayerState.Held(player.Materials, 502) });
		}

		[Fact]
		public void TheEquipmentMenusInventoryEntryOpensTheInventory_ListingTheEquipmentHeldInItsSlots()
		{
			PlayerState player = LogIn();
			// A rifle crate, as a scan's treasure gives, opened.
			player.AddConsumables(602, 1);
			Systems.Get<ElroRia.Moonshots.CoreNetwork.ISendCommand>().SendCommand(new ElroRia.Millenium.Network.Commands.UpdatePlayerInventoryCommand());
			GameStart.RunUntil(() => Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(602) == 1);
			EventsManager.SendEvent(new CraftingUseEquipmentCrateRequestEvent().Set(602, 1));
			Assert.Equal(new[] { "Rifle" }, CloseTheItemList());

			// The hero profile's inventory button opens the equipment menu, whose inventory entry opens
			// the inventory: its get-more cell, then the rifle, then empty cells up to the 10 slots.
			OpenScreen<HeroScreen>(new OpenScreenWithTabs().Set("HeroScreen"));
			var menu = OpenScreen<CraftingCategoryListScreen>(() => GameStart.Press(GameStart.Shown<HeroProfileWidget>().GetComponentInLayoutSlot<DefaultButtonWidget>("EquipmentInventory")));
			var inventory = OpenScreen<CraftingEquipmentInventoryScreen>(() => GameStart.Press(menu.GetComponentInLayoutSlot<EntryList>("MainCategories").GetComponentInChildren<CraftingCategoryEntryWidget>().GetComponentInLayoutSlot<DefaultButtonWidget>("Select")));
			Assert.Equal("1/10", inventory.GetComponentInLayoutSlot<SectionTitle>("UsedSection").GetComponentInChildren<StyledTextMeshProUgui>().Text);
			var cells = inventory.GetComponentsInChildren<CraftingEquipmentInventoryEntry>();
			Assert.Equal(11, cells.Length);
			Assert.True(cells[0].transform.Find("MoreSlots").gameObject.activeSelf);
			Assert.Equal("Rifle", cells[1].transform.Find("ActualContent/Name").GetComponent<StyledTextMeshProUgui>().Text);
			Assert.False(cells[2].transform.Find("ActualContent").gameObject.activeSelf);
		}

		[Fact]
		public void TheEquipmentMenusInventoryEntryShowsTheSlotsUsedOfTheInventorysSize()
		{
			LogIn();
			OpenScreen<HeroScreen>(new OpenScreenWithTabs().Set("HeroScreen"));
			var menu = OpenScreen<CraftingCategoryListScreen>(() => GameStart.Press(GameStart.Shown<HeroProfileWidget>().GetComponentInLayoutSlot<DefaultButtonWidget>("EquipmentInventory")));
			var entry = menu.GetComponentInLayoutSlot<EntryList>("MainCategories").GetComponentInChildren<CraftingCategoryEntryWidget>();
			Assert.Equal("0/10", entry.GetComponentInLayoutSlot<LabelWidget>("Additional")?.GetComponent<StyledTextMeshProUgui>().Text);
		}

		[Fact]
		public void TheInventorysGetMoreCellOpensTheExpansionItemsUseDialog_WhoseBuyButtonAddsItsSlots()
		{
			PlayerState player = LogIn();
			OpenScreen<HeroScreen>(new OpenScreenWithTabs().Set("HeroScreen"));
			var menu = OpenScreen<CraftingCategoryListScreen>(() => GameStart.Press(GameStart.Shown<HeroProfileWidget>().GetComponentInLayoutSlot<DefaultButtonWidget>("EquipmentInventory")));
			var inventory = OpenScreen<CraftingEquipmentInventoryScreen>(() => GameStart.Press(menu.GetComponentInLayoutSlot<EntryList>("MainCategories").GetComponentInChildren<CraftingCategoryEntryWidget>().GetComponentInLayoutSlot<DefaultButtonWidget>("Select")));
			var used = inventory.GetComponentInLayoutSlot<SectionTitle>("UsedSection").GetComponentInChildren<StyledTextMeshProUgui>();
			Assert.Equal("0/10", used.Text);

			// The get-more cell opens the expansion item's use dialog; with none held, its button buys
			// one (50 of the 100 gems) and uses it: five more slots.
			inventory.GetComponentsInChildren<CraftingEquipmentInventoryEntry>()[0].GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog use = null;
			GameStart.RunUntil(() => (use = GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog>()) != null && use.IsInitialized);
			GameStart.Press(use.GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => used.Text == "0/15");
			Assert.Equal(16, inventory.GetComponentsInChildren<CraftingEquipmentInventoryEntry>().Length);
			Assert.Equal(new[] { 15.0, 50 }, new[] { player.Stats[8302], player.Stats[HardCurrency] });
		}

		[Fact]
		public void EquipmentFromACrateIsDisassembledForItsRecipesMaterials()
		{
			PlayerState player = LogIn();
			var crafting = Systems.Get<CraftingSystem>();
			player.AddConsumables(602, 1);
			Systems.Get<ElroRia.Moonshots.CoreNetwork.ISendCommand>().SendCommand(new ElroRia.Millenium.Network.Commands.UpdatePlayerInventoryCommand());
			GameStart.RunUntil(() => Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(602) == 1);
			EventsManager.SendEvent(new CraftingUseEquipmentCrateRequestEvent().Set(602, 1));
			Assert.Equal(new[] { "Rifle" }, CloseTheItemList());
			GameStart.RunUntil(() => crafting.GetPlayerOwnedEquipmentAmount() == 1);

			// The crate's rifle is made of its recipe's two common steel, as a crafted one: taken apart, it gives them back.
			EventsManager.SendEvent(new DisassembleEquipmentRequestEvent().Set(crafting.GetPlayerOwnedEquipmentSortedByMight()[0].Id, 0, false));
			GameStart.RunUntil(() => crafting.GetOwnedMaterialAmountById(501) == 2);
			Assert.Equal(new[] { "Common Steel" }, CloseTheItemList());
		}

		[Fact]
		public void CratesGiveMaterialsAndEquipment_FourMaterialsFuseIntoOneOfTheNextQuality()
		{
			PlayerState player = LogIn();
			var crafting = Systems.Get<CraftingSystem>();
			player.AddConsumables(601, 2);
			player.AddConsumables(602, 1);

			// What the inventory notice sends.
			Systems.Get<ElroRia.Moonshots.CoreNetwork.ISendCommand>().SendCommand(new ElroRia.Millenium.Network.Commands.UpdatePlayerInventoryCommand());
			EventsManager.SendEvent(new CraftingUseMaterialCrateRequestEvent().Set(601, 2));
			GameStart.RunUntil(() => crafting.GetOwnedMaterialAmountById(501) == 4);
			CloseTheItemList();
			// The hero profile's inventory button opens the equipment menu, whose crates entry lists
			// the crates held; a picked crate is opened by the use input's button.
			OpenScreen<HeroScreen>(new OpenScreenWithTabs().Set("HeroScreen"));
			var menu = OpenScreen<CraftingCategoryListScreen>(() => GameStart.Press(GameStart.Shown<HeroProfileWidget>().GetComponentInLayoutSlot<DefaultButtonWidget>("EquipmentInventory")));
			var cratesEntry = menu.GetComponentInLayoutSlot<EntryList>("MainCategories").GetComponentsInChildren<CraftingCategoryEntryWidget>()[1];
			Assert.Equal("Owned: 1", cratesEntry.GetComponentInLayoutSlot<LabelWidget>("Additional").GetComponent<StyledTextMeshProUgui>().Text);
			var crates = OpenScreen<CraftingEquipmentCratesScreen>(() => GameStart.Press(cratesEntry.GetComponentInLayoutSlot<DefaultButtonWidget>("Select")));
			CraftingItemEntry crate = null;
			GameStart.RunUntil(() => (crate = GameStart.Shown<CraftingItemEntry>()) != null);
			Assert.Equal("Rifle crate", crate.transform.Find("Filled/Name").GetComponent<StyledTextMeshProUgui>().Text);
			GameStart.Press(crate);
			var use = crates.GetComponentInLayoutSlot<ConsumableUseInput>("UseInput");
			Assert.True(use.Visible);
			GameStart.Press(use.GetComponentInLayoutSlot<DefaultButtonWidget>("Use"));
			GameStart.RunUntil(() => crafting.GetPlayerOwnedEquipmentAmount() == 1 && GameStart.Shown<CraftingItemEntry>() == null);
			Assert.Equal(new[] { "Rifle" }, CloseTheItemList());
			Assert.Equal(0, player.ConsumableCount(601) + player.ConsumableCount(602));
			Assert.False(use.Visible);

			// The armory's components entry lists the material families; the family's screen lists its
			// materials, whose fusion button opens the selected one's fusion screen: three more of it
			// as fuel reach the cost, and the fuse button fuses the four into one of the next quality,
			// which the fusion's result dialog shows.
			BuildingCraftingTab tab = OpenTheArmorysCraftingTab(player);
			var components = OpenScreen<CraftingCategoryListScreen>(() => GameStart.Press(tab.GetComponentsInChildren<CraftingCategoryEntryWidget>()[1].GetComponentInLayoutSlot<DefaultButtonWidget>("Select")));
			CraftingCategoryEntryWidget metal = null;
			GameStart.RunUntil(() => (metal = components.GetComponentInLayoutSlot<EntryList>("Categories").GetComponentInChildren<CraftingCategoryEntryWidget>()) != null && metal.IsInitialized);
			var family = OpenScreen<CraftingMaterialFamilyListScreen>(() => GameStart.Press(metal.GetComponentInLayoutSlot<DefaultButtonWidget>("Select")));
			var fusion = OpenScreen<CraftingMaterialFusionListScreen>(() => GameStart.Press(family.GetComponentInLayoutSlot<DefaultButtonWidget>("SecondAction")));
			CraftingFusionItemEntry fuel = null;
			GameStart.RunUntil(() => (fuel = fusion.GetComponentInChildren<CraftingFusionItemEntry>()) != null && fuel.IsInitialized);
			var fuse = fusion.GetComponentInLayoutSlot<DefaultButtonWidget>("SecondAction");
			Assert.False(fuse.Interactable);
			fuel.GetComponentInLayoutSlot<SliderWithInputField>("Usage").CurrentValue = 3;
			Assert.Equal("3/3", fusion.GetComponentInLayoutSlot<LabelWidget>("FusionProgress").GetComponent<StyledTextMeshProUgui>().Text);
			Assert.True(fuse.Interactable);
			GameStart.Press(fuse);
			GameStart.RunUntil(() => crafting.GetOwnedMaterialAmountById(502) == 1);
			Assert.Equal(0, crafting.GetOwnedMaterialAmountById(501));
			CraftingFusionResultDialog dialog = null;
			GameStart.RunUntil(() => (dialog = UnityEngine.Object.FindObjectOfType<CraftingFusionResultDialog>()) != null && dialog.IsInitialized);
			Assert.Equal("Fine Steel", dialog.transform.Find("MaterialName").GetComponent<StyledTextMeshProUgui>().Text);
			dialog.GetComponentInLayoutSlot<DialogActionBar>("ActionBar").GetComponentInLayoutSlot<DefaultButtonWidget>("Affirmative").GetButton().onClick.Invoke();
			GameStart.RunUntil(() => !dialog.IsInitialized);

			// Fuel short of the cost is refused with the command's error, and nothing is spent.
			PlayerState.Add(player.Materials, 501, 3);
			var refused = GameStart.RunUntilEvent<ElroRia.Millenium.Network.Events.NetworkCommandExceptionEvent>(() => EventsManager.SendEvent(new CraftingFuseMaterialRequestEvent().Set(501, new List<Quantity> { new Quantity { WodId = 501, Amount = 1 } })));
			Assert.Equal((int)Com.Elroria.Millennium.Protobuf.GameCommands.CraftingFuseMaterial, refused.CommandId);
			Assert.Equal(3, PlayerState.Held(player.Materials, 501));
		}
	}
}
