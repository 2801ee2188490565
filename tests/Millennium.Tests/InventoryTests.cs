using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Com.Elroria.Millennium.Protobuf.Account;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Payment;
using Com.Elroria.Millennium.Protobuf.Player;
using Core;
using Core.Payment;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.BoostOverviewScreen.BoostOverview;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.CorePayments;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.UI.Helpers.Events;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millennium.Buffs;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using GameServer;
using PELSALIA.Millennium;
using UnityEngine;
using Xunit;
using static Millennium.Tests.GameStart;
using Object = UnityEngine.Object;

namespace Millennium.Tests
{
	/// <summary>
	/// Inventory, boosts and the shop against the game-server stand-in on a free local port, with
	/// the consumables balancing the client ships: the client's network system and payments system
	/// log a player in and send the game's own commands.
	/// </summary>
	[Collection("Engine")]
	public class InventoryTests : IDisposable
	{
		private const int HardCurrency = 1;
		private const string Product = "package_gps_starter";
		private const int PictureChange = 3005;

		private readonly string _folder = Path.Combine(Path.GetTempPath(), "inventory-tests-" + Guid.NewGuid().ToString("N"));
		private readonly GameServer.World _world = new GameServer.World("develop.1");
		private readonly Server _server;
		private PlayerState _player;

		public InventoryTests()
		{
			GameStart.Restart();
			Directory.CreateDirectory(Path.Combine(_folder, "Resources"));
			Engine.SetFolders(_folder, _folder, _folder);
			_world.LoadConsumables(Path.Combine(Start.Program.FindData(), "Resources"));
			_server = new Server(_world);
			_server.Start(0);
		}

		public void Dispose()
		{
			GameStart.Restart();
			_server.Stop();
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void OfferBoughtThroughThePaymentModuleIsGrantedOnlyWhenPaid()
		{
			_world.Offers.Add(new Offer
			{
				WodId = 77,
				NameId = "starter",
				PackageId = "starter",
				ContentList = new List<Quantity> { new Quantity { WodId = HardCurrency, Amount = 500 }, new Quantity { WodId = 3003, Amount = 2 } }
			});
			ISendCommand network = StartLoggedIn();
			// The player pays in the store before the shop lists the store's products.
			Modularity.InstallModule<CorePaymentModule>().Pay(Product, "$4.99", "USD");
			GamePayments payments = new GameObject("Payments").AddComponent<GamePayments>();
			payments.AwakeSystem();
			IPromise initialized = payments.Initialize();
			GameStart.RunUntil(() => initialized.State != Statuses.Pending);
			IGamePaymentPackage package = payments.GetPaymentPackage(Product);
			package.CustomData = "77";

			PurchaseCompleteEvent completed = null;
			Action<PurchaseCompleteEvent> onCompleted = e => completed = e;
			EventsManager.AddListener(onCompleted);
			try
			{
				IPromise paid = payments.BuyPackage(package);
				GameStart.RunUntil(() => paid.State != Statuses.Pending);
				Assert.Equal(Statuses.Resolved, paid.State);
				Assert.Equal(4.99f, completed.Price);
				Assert.Equal("USD", completed.Currency);
				Assert.Equal(600, _player.StatValue(HardCurrency));
				Assert.Equal(2, _player.ConsumableCount(3003));

				// The store took one payment: buying again answers unpaid and grants nothing.
				Exception failure = null;
				IPromise unpaid = payments.BuyPackage(package);
				unpaid.Then(() => { }, e => failure = e);
				GameStart.RunUntil(() => unpaid.State != Statuses.Pending);
				Assert.IsType<PurchaseFailedException>(failure);
				Assert.Equal(PaymentErrorCode.INVALID_ACCOUNT, ((PurchaseFailedException)failure).error.Code);
				Assert.Equal(600, _player.StatValue(HardCurrency));
			}
			finally
			{
				EventsManager.RemoveListener(onCompleted);
			}
		}

		[Fact]
		public void NewProfilePictureIsBoughtWithHardCurrencyOnlyWhileItIsHeld()
		{
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			PlayerState player = _world.Players()[0];
			player.Stats[HardCurrency] = 150;
			ISendCommand network = Systems.Get<ISendCommand>();

			Assert.Equal(Statuses.Resolved, Sent(network, new PlayerProfileChangeVisualCommand(7, PictureChange, true)));
			Assert.Equal(7, Systems.Get<PlayerProfileSystem>().PlayerEquippedIconId);
			Assert.Equal(50, player.StatValue(HardCurrency));
			// 100 is not held for a second one, and none is held to use.
			Assert.Equal(Statuses.Rejected, Sent(network, new PlayerProfileChangeVisualCommand(8, PictureChange, true)));
			Assert.Equal(Statuses.Rejected, Sent(network, new PlayerProfileChangeVisualCommand(8, PictureChange, false)));
			Assert.Equal(7, player.VisualWodId);
		}

		[Fact]
		public void Shop_TheLockedVaultSendsThePlayerToTheShop_WhoseOfferPaidInTheStoreIsGranted_AndUnlocksTheVaultsNextLevel_AsItsPayoutDialogShows()
		{
			// The balancing's offer (78, price point 2) is on sale. The player pays in the store; the
			// game lists the store's products once the offers came.
			Modularity.InstallModule<CorePaymentModule>().Pay(Product, "$4.99", "USD");
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			MillenniumPaymentsSystem payments = Systems.Get<MillenniumPaymentsSystem>();
			GameStart.RunUntil(() => payments.Offers != null && payments.GetPaymentPackage(Product) != null);
			EventsManager.SendEvent(new VaultQueryEvent());
			GameStart.RunUntil(() => Systems.Get<VaultSystem>().CurrentVaultLevel == 1);

			// The locked vault's tap opens its screen; its button opens the shop; the offer's buy
			// button buys it, and at the vault's next price point it also unlocks that level.
			EventsManager.SendEvent(new OpenScreen().Set("LockedVaultScreen", new ScreenWithTabsParameters()));
			GameStart.RunUntil(() => Shown<LockedVaultScreenContent>() != null);
			Press(Shown<LockedVaultScreenContent>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Shown<HCShopOffer>() != null);
			Press(Shown<HCShopOffer>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 600);
			GameStart.RunUntil(() => Systems.Get<VaultSystem>().CurrentVaultLevel == 2);
			Assert.Equal(2, _world.Players()[0].VaultLevel);

			// The payout dialog lists what the offer gave, with the vault level it unlocked; its button closes it.
			HCShopDetailsDialog payout = null;
			GameStart.RunUntil(() => (payout = Shown<HCShopDetailsDialog>()) != null && payout.IsInitialized);
			string[] texts = payout.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToArray();
			Assert.Equal(new[] { "Purchase complete", "500 hard currency", "Vault level 2 unlocked", "x2" }, new[] { "Purchase complete", "500 hard currency", "Vault level 2 unlocked", "x2" }.Intersect(texts));
			Press(payout.GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => Shown<HCShopDetailsDialog>() == null);
		}

		[Fact]
		public void Consumables_ABoostIsBoughtAndUsed_AndRunsInTheBuffsSystem_WhileHardCurrencyLasts()
		{
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			PlayerState player = _world.Players()[0];
			player.Stats[HardCurrency] = 60;
			EventsManager.SendEvent(new PlayerStatsRequestEvent());
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 60);
			InventorySystem inventory = Systems.Get<InventorySystem>();
			int store = Systems.Get<ConsumablesSystem>().PlayerStoreId;

			// The store entry's buy button goes through the hard-currency gate; the boost costs 50.
			Systems.Get<CurrencySystem>().TryHardCurrencyAction(3003, 1,
				() => EventsManager.SendEvent(new PurchaseConsumablesEvent().Set(3003, 1, store)), HardCurrencyActionType.BuyConsumable);
			GameStart.RunUntil(() => inventory.GetConsumableCountById(3003) == 1);
			Assert.Equal(10, player.StatValue(HardCurrency));

			// The inventory's use button; the boost then shows among the active ones.
			EventsManager.SendEvent(new ActivateConsumablesEvent().Set(new Dictionary<int, int> { { 3003, 1 } }));
			GameStart.RunUntil(() => inventory.GetConsumableCountById(3003) == 0);
			EventsManager.SendEvent(new PlayerActiveBuffQueryEvent());
			GameStart.RunUntil(() => Systems.Get<MillenniumBuffsSystem>().IsBuffActive(4201));

			// 10 left: a second one is refused before any request goes out.
			bool rejected = false;
			Action<HardCurrencyActionRejectedEvent> onRejected = e => rejected = true;
			EventsManager.AddListener(onRejected);
			try
			{
				Systems.Get<CurrencySystem>().TryHardCurrencyAction(3003, 1, () => Assert.Fail("bought without the currency"), HardCurrencyActionType.BuyConsumable);
			}
			finally
			{
				EventsManager.RemoveListener(onRejected);
			}
			Assert.True(rejected);
			// The peace shield's buy-and-use buys without that gate: the server refuses it as short of hard currency.
			Assert.Equal(Com.Elroria.Millennium.Protobuf.ErrorCodes.NotEnoughHardCurrency, RunUntilEvent<ElroRia.Millenium.UI.Events.Dialog.OpenErrorDialog>(() => EventsManager.SendEvent(new PurchaseConsumablesEvent().Set(4601, 1, store))).Code);
		}


		[Fact]
		public void BoostScreen_FromTheHudsBoostButton_ListsTheShieldAndTheBoost_WhoseButtonOpensItsUseScreen_WhereTheHeldOneIsUsed()
		{
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			_world.Players()[0].AddConsumables(3003, 1);
			EventsManager.SendEvent(new UpdatePlayerInventoryEvent());
			GameStart.RunUntil(() => Systems.Get<InventorySystem>().GetConsumableCountById(3003) == 1);

			// The HUD's floating boost button opens the screen: the peace shield, then the production boost, off (and the second building queue).
			var floating = default(PELSALIA.Millennium.HudFloatingAction);
			GameStart.RunUntil(() => (floating = Shown<PELSALIA.Millennium.HudFloatingAction>()) != null);
			Press(floating.transform.Find("Boost").GetComponentInChildren<PELSALIA.Millennium.HudFloatingActionButtonDefault>());
			BoostScreenEntry[] entries = null;
			GameStart.RunUntil(() => Shown<BoostScreen>() != null && (entries = Object.FindObjectsOfType<BoostScreenEntry>()).Length == 3 && entries.All(e => e.IsInitialized));
			BoostScreenEntry boost = entries.Single(e => e.Model.EntryType == ConsumableType.TimedBuff && e.Model.RelatedConsumableIds.Contains(3003));
			Func<string[]> texts = () => boost.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToArray();
			Assert.Contains("Production boost", texts());
			Assert.Contains("Shield 8 h", entries.SelectMany(e => e.GetComponentsInChildren<TMPro.TextMeshProUGUI>()).Select(t => t.text));
			GameStart.RunUntil(() => texts().Contains("Off"));

			// Its button opens the use screen for the boost's consumables: the held one is picked and used.
			Press(boost.GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.BoostOverviewScreen.ConsumableUseBoost.ConsumableUseBoostScreen>() != null && Shown<ConsumableEntry>() != null);
			ConsumableEntry held = Object.FindObjectsOfType<ConsumableEntry>().First(e => e.Model.ConsumableId == 3003 && e.Model.InitialActionType == ConsumableEntry.ActionType.Use);
			held.transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			Shown<SliderWithInputField>().OnEndEdit("1");
			Press(Shown<ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Systems.Get<InventorySystem>().GetConsumableCountById(3003) == 0);

			// The boost's bar shows its time left.
			EventsManager.SendEvent(new PlayerActiveBuffQueryEvent());
			GameStart.RunUntil(() => texts().Contains(Systems.Get<MillenniumBuffsSystem>().GetActiveBuffById(4201)?.SecondsRemaining.ToTimeString()));
		}

		[Fact]
		public void BoostScreen_ListsANewPlayersBeginnersBoosts_TheDeliveryOnesButtonOpensItsDialog()
		{
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			GameStart.RunUntil(() => Systems.Get<MillenniumBuffsSystem>().HasBeginnersBoost());

			// The marches' and the deliveries' beginner's boosts come first.
			EventsManager.SendEvent(new OpenScreen().Set("BoostScreen", new ScreenParameters()));
			BoostScreenNewbieEntry[] entries = null;
			GameStart.RunUntil(() => Shown<BoostScreen>() != null && (entries = Object.FindObjectsOfType<BoostScreenNewbieEntry>()).Length == 2 && entries.All(e => e.IsInitialized));
			Func<Component, string[]> texts = c => c.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToArray();
			BoostScreenNewbieEntry delivery = entries.Single(e => e.Model.NewbieBoostGameConstWodId == 9003);
			Assert.Contains("Deliveries x2 faster", texts(delivery));

			// Its button opens the dialog the march setup's boost button opens, for the deliveries' boost.
			Press(delivery.GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => Shown<BoostScreenNewbieDialog>() != null);
			Assert.Contains("Beginner's boost: deliveries", texts(Shown<BoostScreenNewbieDialog>()));
			Assert.Contains("Up to level 5 of the command center", texts(Shown<BoostScreenNewbieDialog>()));

			// It closes on a tap outside it: a finger lifted over the dialogs' overlay.
			Transform overlay = Object.FindObjectOfType<ElroRia.Millenium.UI.Widgets.DialogManager>().transform.Find("Overlay");
			UnityEngine.EventSystems.ExecuteEvents.Execute(overlay.gameObject, new UnityEngine.EventSystems.PointerEventData(null), UnityEngine.EventSystems.ExecuteEvents.pointerUpHandler);
			GameStart.RunUntil(() => Shown<BoostScreenNewbieDialog>() == null);
		}

		[Fact]
		public void BoostUseScreen_ASecondProductionBoostWhileOneRuns_AsksFirst_AndOnItsConfirmationAddsItsHour()
		{
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			PlayerState player = _world.Players()[0];
			double gems = player.StatValue(HardCurrency);
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == gems);
			// The production boost's use screen (its stat modifier 301): the hour's boost (3003, 50 hard currency) bought and used.
			EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToConsumableUseBoostScreen, 2).SetParameters(301));
			Action buyAndUse = () =>
			{
				GameStart.RunUntil(() => Shown<ConsumableEntry>() != null);
				Shown<ConsumableEntry>().transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
				Press(Shown<ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>());
			};
			buyAndUse();
			GameStart.RunUntil(() => Systems.Get<MillenniumBuffsSystem>().IsBuffActive(4201));
			Assert.Equal(gems - 50, player.StatValue(HardCurrency));

			// The second asks first, and buys only on its confirmation: the running hour lengthened by one.
			buyAndUse();
			GameStart.RunUntil(() => Shown<DialogWithLabel>() != null);
			Assert.Contains("A boost of this kind is already running. This one adds its time to it. Use it?", Shown<DialogWithLabel>().GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text));
			Assert.Equal(gems - 50, player.StatValue(HardCurrency));
			Press(Shown<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => player.StatValue(HardCurrency) == gems - 100);
			Assert.InRange((player.BuffsEnd[4201] - DateTime.UtcNow).TotalMinutes, 119, 120);
		}

		[Fact]
		public void ConsumablesScreen_TheInventoryViewListsTheHeldPack_WhoseUseButtonUsesIt_TheStoreViewBuysOne()
		{
			const int FoodPack = 3002, Food = 10;
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			PlayerState player = _world.Players()[0];
			player.AddConsumables(FoodPack, 2);
			InventorySystem inventory = Systems.Get<InventorySystem>();
			EventsManager.SendEvent(new UpdatePlayerInventoryEvent());
			GameStart.RunUntil(() => inventory.GetConsumableCountById(FoodPack) == 2);
			const double hardCurrency = 100;
			player.Stats[HardCurrency] = hardCurrency;
			EventsManager.SendEvent(new PlayerStatsRequestEvent());
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == hardCurrency);

			// The screen opens on the store's resources, the pack's effect an amount; its button turns it to the player's items.
			EventsManager.SendEvent(new OpenConsumablesScreenEvent());
			GameStart.RunUntil(() => Shown<PlayerStoreConsumableScreen>() != null && Shown<ConsumableEntry>() != null);
			PlayerStoreConsumableScreen screen = Shown<PlayerStoreConsumableScreen>();
			Func<Component, string[]> texts = c => c.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToArray();
			Assert.Contains("+1,000", texts(Shown<ConsumableEntry>()));
			Press(screen.transform.Find("ShowShopItems").GetComponentInChildren<DefaultButtonWidget>());
			ConsumableEntry pack = Assert.Single(Object.FindObjectsOfType<ConsumableEntry>());
			Assert.Equal(new object[] { FoodPack, ConsumableEntry.ActionType.Use }, new object[] { pack.Model.ConsumableId, pack.Model.InitialActionType });

			// The entry opens the use panel; its use-now button uses one: the food the HUD shows rises.
			double food = player.StatValue(Food);
			pack.transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			Press(Shown<ConsumableUseInStoreWidget>().transform.Find("UseNow").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => inventory.GetConsumableCountById(FoodPack) == 1);
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().GetStatValueById(Food) == food + 1000);

			// The background closes the panel; back in the store, the held pack's panel turns to
			// buying, and its buy button buys one for 20 hard currency.
			Press(screen.transform.Find("Background").GetComponentInChildren<ExpandingButton>());
			Press(screen.transform.Find("ShowShopItems").GetComponentInChildren<DefaultButtonWidget>());
			Object.FindObjectsOfType<ConsumableEntry>().Single(e => e.Model.ConsumableId == FoodPack).transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			ConsumableUseInStoreWidget panel = Shown<ConsumableUseInStoreWidget>();
			Press(panel.transform.Find("ToBuy").GetComponentInChildren<DefaultButtonWidget>());
			Press(panel.transform.Find("Buy").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => inventory.GetConsumableCountById(FoodPack) == 2);
			Assert.Equal(hardCurrency - 20, player.StatValue(HardCurrency));
			// In French, 2 typed in the buy panel reads 2 and buys 2.
			Systems.Get<LocalizationSystem>().SetLanguage("fr-FR");
			Press(panel.transform.Find("ToBuy").GetComponentInChildren<DefaultButtonWidget>());
			UnityEngine.UI.InputField amount = panel.GetComponentInChildren<UnityEngine.UI.InputField>();
			amount.text = "2";
			amount.onEndEdit.Invoke("2");
			Assert.Equal("2", amount.text);
			Press(panel.transform.Find("Buy").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => inventory.GetConsumableCountById(FoodPack) == 4);

			// Each category tab lists its items, named.
			foreach (TabBarButton tab in screen.transform.Find("Categories").GetComponentsInChildren<TabBarButton>())
			{
				Press(tab.GetComponentInChildren<ExpandingButton>());
				Assert.DoesNotContain(texts(screen.transform.Find("Consumables")), t => t.EndsWith("_name"));
			}
		}

		[Fact]
		public void TheStoresUsePanelOfAHeldPack_ItsUseAndSwitchButtonsReadUseAndBuy_AndItsShopButtonReadsGoToTheShop()
		{
			const int FoodPack = 3002;
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			_world.Players()[0].AddConsumables(FoodPack, 1);
			EventsManager.SendEvent(new UpdatePlayerInventoryEvent());
			GameStart.RunUntil(() => Systems.Get<InventorySystem>().GetConsumableCountById(FoodPack) == 1);
			EventsManager.SendEvent(new OpenConsumablesScreenEvent());
			GameStart.RunUntil(() => Shown<PlayerStoreConsumableScreen>() != null && Shown<ConsumableEntry>() != null);
			Object.FindObjectsOfType<ConsumableEntry>().Single(e => e.Model.ConsumableId == FoodPack).transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			ConsumableUseInStoreWidget panel = Shown<ConsumableUseInStoreWidget>();
			Func<string, string> text = slot => panel.transform.Find(slot).GetComponentInChildren<DefaultButtonWidget>().GetComponentInChildren<TMPro.TMP_Text>()?.text;
			Assert.Equal(new[] { "Use", "Buy" }, new[] { text("UseNow"), text("ToBuy") });
			Press(panel.transform.Find("ToBuy").GetComponentInChildren<DefaultButtonWidget>());
			Assert.Equal("Use", text("ToUseNow"));

			// Its button to the shop, kept hidden for an item the store sells, reads what it opens.
			Assert.Equal("Go to the shop", panel.transform.Find("BuyInShop").GetComponentInChildren<DefaultButtonWidget>(true).GetComponentInChildren<TMPro.TMP_Text>(true)?.text);
		}

		[Fact]
		public void Profile_TheHudsMightButtonShowsThePlayersStats_ItsStatusButtonChangesTheStatus_ItsPictureButtonOpensTheIconSelect_WhereAPictureIsBoughtWhileHardCurrencyLasts()
		{
			const int Rifleman = 101, Mine = 201, Picture2 = 8202, Laboratory = 300201, Weaponry = 4003, ProductionBoost = 4201, SecondBuildingQueue = 4202;
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			PlayerState player = _world.Players()[0];
			// A production boost and a second building queue running, and Weaponry researched at once in a laboratory built at once.
			player.ExtendBuff(ProductionBoost, 3600, DateTime.UtcNow);
			player.ExtendBuff(SecondBuildingQueue, 86400, DateTime.UtcNow);
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(2, Laboratory, true));
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetBuildingId(2) == Laboratory);
			Systems.Get<ElroRia.Millenium.Research.ResearchSystem>().StartResearch(Weaponry, true);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Research.ResearchSystem>().DoesPlayerOwnResearchLevel(400301));
			// The might its units and traps give: 3 a rifleman, 2 a mine.
			player.Units[Rifleman] = 400;
			player.Traps[Mine] = 17;
			player.Stats[HardCurrency] = 150;
			EventsManager.SendEvent(new PlayerStatsRequestEvent());
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 150);
			Func<Widget, string[]> texts = w => w.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToArray();

			// The HUD's might button opens the player's own profile: the header, and the stats tab's might;
			// the session's first opening logs no data warning (its check boxes' button style of the kind the button reads).
			int dataWarnings = 0;
			Application.LogCallback onLog = (condition, stackTrace, type) => dataWarnings += condition.Contains("has no field") ? 1 : 0;
			Application.logMessageReceived += onLog;
			var hud = default(ElroRia.Millenium.Hud.Widgets.HudHeader.HudHeader);
			GameStart.RunUntil(() => (hud = Shown<ElroRia.Millenium.Hud.Widgets.HudHeader.HudHeader>()) != null);
			Press(hud.transform.Find("Might").GetComponentInChildren<ElroRia.Millenium.UI.Widgets.Buttons.TopHudStatButtonWidget>());
			PlayerProfileStatEntry stat = null;
			GameStart.RunUntil(() => Shown<PlayerProfileScreen>() != null && (stat = Shown<PlayerProfileStatEntry>()) != null);
			PlayerProfileHeader header = Shown<PlayerProfileHeader>();
			GameStart.RunUntil(() => texts(header).Contains(player.Name) && texts(header).Contains("Your profile"));
			Assert.Equal(new[] { "Might", Systems.Get<LocalizationSystem>().Number(1234) }, texts(stat));

			// The own profile's Boosts tab: the running boosts' production and construction queue, and the research's attack.
			Func<string, ScreenTabButton> tab = title => Object.FindObjectsOfType<ScreenTabButton>().SingleOrDefault(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text == title);
			GameStart.RunUntil(() => tab("Boosts") != null);
			Press(tab("Boosts").GetComponentInChildren<ExpandingButton>());
			string[] boosts = null;
			GameStart.RunUntil(() => Shown<PlayerProfileBoostsTab>() != null && (boosts = texts(Shown<PlayerProfileBoostsTab>())).Contains("Production"));
			Assert.Equal("+25%", boosts[Array.IndexOf(boosts, "Production") + 1]);
			Assert.Equal("+5%", boosts[Array.IndexOf(boosts, "Attack") + 1]);
			Assert.Equal("+1", boosts[Array.IndexOf(boosts, "Construction queues") + 1]);
			// Its source filter, on the first opening: the boosts' source unticked drops their production and queue.
			Press(Shown<PlayerProfileBoostsTab>().GetComponentInChildren<PELSALIA.Millennium.StatModifierSourcesWidget>().transform.Find("Sources").GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => (boosts = texts(Shown<PlayerProfileBoostsTab>()))[Array.IndexOf(boosts, "Production") + 1] == "+0%");
			Assert.Equal("+0", boosts[Array.IndexOf(boosts, "Construction queues") + 1]);
			Application.logMessageReceived -= onLog;
			Assert.Equal(0, dataWarnings);

			// The header's status button opens its dialog: the typed status is saved and shown.
			Press(header.transform.Find("ChangeStatus").GetComponentInChildren<ExpandingButton>());
			ElroRia.Millenium.Account.Widgets.PlayerStatusChangeDialog status = null;
			GameStart.RunUntil(() => (status = Shown<ElroRia.Millenium.Account.Widgets.PlayerStatusChangeDialog>()) != null && status.IsInitialized);
			status.GetComponentInChildren<UnityEngine.UI.InputField>().text = "Mining the north";
			Press(status.GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => texts(header).Contains("Mining the north"));
			Assert.Equal("Mining the north", player.StatusMessage);

			// The header's picture button opens the icon select; the second picture is picked and bought.
			Press(header.transform.Find("ChangeVisual").GetComponentInChildren<ExpandingButton>());
			PlayerProfileIconSelectEntry[] pictures = null;
			GameStart.RunUntil(() => Shown<PlayerProfileIconSelectScreen>() != null && (pictures = Object.FindObjectsOfType<PlayerProfileIconSelectEntry>()).Length == 2);
			PlayerProfileIconSelectScreen select = Shown<PlayerProfileIconSelectScreen>();
			DefaultButtonWidget buyAndUse = select.transform.Find("BuyAndUse").GetComponentInChildren<DefaultButtonWidget>();
			Press(pictures.Single(p => p.Model.IconId == Picture2));
			Assert.True(buyAndUse.Interactable);
			Press(buyAndUse);
			GameStart.RunUntil(() => Systems.Get<PlayerProfileSystem>().PlayerEquippedIconId == Picture2);
			Assert.Equal(new object[] { Picture2, 50.0 }, new object[] { player.VisualWodId, player.StatValue(HardCurrency) });
			Assert.Equal("icon_player_image_2", header.transform.Find("Visual").GetComponentInChildren<ImageWidget>().Model.SpriteId);

			// 50 left: the first picture's purchase is refused, and the refusal's button opens the shop.
			Press(pictures.Single(p => p.Model.IconId != Picture2));
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().HardCurrency.CurrentValue == 50);
			Press(buyAndUse);
			GameStart.RunUntil(() => Shown<DialogWithLabel>() != null);
			Press(Shown<DialogWithLabel>().GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => Shown<HCShopScreen>() != null);
			Assert.Equal(Picture2, player.VisualWodId);
		}

		[Fact]
		public void TimeSkipScreen_TheHudTaskListsSpeedUpOpensIt_WhereAHeldTimeSkipIsUsedOnTheConstruction()
		{
			const int TimeSkip5Minutes = 3001;
			GameStart.StartAndLogIn(_server, Path.Combine(_folder, "save"));
			PlayerState player = _world.Players()[0];
			player.AddConsumables(TimeSkip5Minutes, 1);
			EventsManager.SendEvent(new UpdatePlayerInventoryEvent());
			GameStart.RunUntil(() => Systems.Get<InventorySystem>().GetConsumableCountById(TimeSkip5Minutes) == 1);

			// The main building's upgrade (fifteen minutes): its entry in the HUD's task list speeds it up.
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(1, 300102));
			ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget entry = null;
			GameStart.RunUntil(() => (entry = Shown<ElroRia.Millenium.Tasks.Widgets.HudTaskListEntryWidget>()) != null);
			ITask task = Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING");
			Press(entry.transform.Find("Action").GetComponentInChildren<DefaultButtonWidget>());

			// The held time skip is picked and used: five minutes come off the construction.
			ConsumableEntry held = null;
			GameStart.RunUntil(() => Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.ConsumableUseTimeSkipScreen>() != null
				&& (held = Object.FindObjectsOfType<ConsumableEntry>().FirstOrDefault(e => e.Model.ConsumableId == TimeSkip5Minutes && e.Model.InitialActionType == ConsumableEntry.ActionType.Use)) != null);
			long before = task.SecondsLeft;
			held.transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			Shown<SliderWithInputField>().OnEndEdit("1");
			Press(Shown<ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => Systems.Get<InventorySystem>().GetConsumableCountById(TimeSkip5Minutes) == 0);
			Assert.Equal(0, player.ConsumableCount(TimeSkip5Minutes));
			GameStart.RunUntil(() => Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING").SecondsLeft <= before - 300);
			Assert.InRange(Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING").SecondsLeft, before - 310, before - 300);
		}

		private static Statuses Sent(ISendCommand network, IClientServerCommand command)
		{
			IPromise sent = network.SendCommand(command);
			GameStart.RunUntil(() => sent.State != Statuses.Pending);
			return sent.State;
		}

		/// <summary>
		/// The payments system as the game configures it: its receipt checks go to the server
		/// under the game's message id.
		/// </summary>
		private class GamePayments : PaymentsSystem
		{
			protected override int VPPCommandId
			{
				get { return InventoryHandlers.VerifyPurchaseMessageId; }
			}
		}

		/// <summary>
		/// The systems object with the network system built from its prefab, connected, and a player
		/// holding 100 hard currency logged in.
		/// </summary>
		private ISendCommand StartLoggedIn()
		{
			string resources = Path.Combine(_folder, "Resources");
			File.WriteAllText(Path.Combine(resources, "Servers.json"),
				"{\"NetworkConfigurations\":[{\"ServerName\":\"local\",\"Host\":\"127.0.0.1\",\"Port\":" + _server.Port + "}]}");
			File.WriteAllText(Path.Combine(resources, "Systems.prefab"),
				"{\"name\":\"Systems\",\"components\":[{\"type\":\"ElroRia.Moonshots.Shared.Systems\"}],\"children\":[" +
				"{\"name\":\"Updates\",\"components\":[{\"type\":\"ElroRia.Moonshots.Shared.UpdatesSystem\"}]}," +
				"{\"name\":\"Network\",\"components\":[{\"type\":\"ElroRia.Moonshots.CoreNetwork.CoreNetworkSystem\",\"fields\":" +
				"{\"_networkServerConfigurations\":\"@Servers\",\"MaxSecondsTimeOut\":10}}]}]}");

			bool connected = false;
			Action<ConnectionSucceedEvent> onConnected = e => connected = true;
			EventsManager.AddListener(onConnected);
			try
			{
				Object.Instantiate(Resources.Load<GameObject>("Systems"));
				GameStart.RunUntil(() => connected);
			}
			finally
			{
				EventsManager.RemoveListener(onConnected);
			}

			_player = _world.Register("inventory-device", null, "secret", "en", "US");
			ISendCommand network = Systems.Get<ISendCommand>();
			IPromise loggedIn = network.SendCommand(new ChatTests.TokenLogin(_player.Id, _player.AuthenticationToken));
			GameStart.RunUntil(() => loggedIn.State != Statuses.Pending);
			Assert.Equal(Statuses.Resolved, loggedIn.State);
			return network;
		}
	}
}
