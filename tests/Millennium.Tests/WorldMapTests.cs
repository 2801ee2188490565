using System;
using System.Collections.Generic;
using System.IO;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using System.Linq;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.Hud.Widgets.HudFooter;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.Prospecting.RevealedItemList;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Millenium.UI.Widgets.Dialogs;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using GameServer;
using PELSALIA.Millennium;
using UnityEngine;
using Xunit;

namespace Millennium.Tests
{
	/// <summary>
	/// The world map jobs as the player does them, from Start's set-up logged in to the game-server
	/// stand-in: the base's place and the map around it, bookmarks in their dialogs and list,
	/// teleport, the peace shield, marches sent by the game's events and moving with the server's
	/// clock; then the refusals they rest on.
	/// </summary>
	[Collection("Engine")]
	public class WorldMapTests : IDisposable
	{
		private readonly string _save = Path.Combine(Path.GetTempPath(), "worldmap-tests-" + Guid.NewGuid().ToString("N"));
		private readonly Server _server = GameStart.StartServer();
		private DateTime _now = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);
		private readonly PlayerState _player;
		private readonly WorldMapSystem _worldMap;

		public WorldMapTests()
		{
			_server.World.Clock = () => _now;
			GameStart.StartAndLogIn(_server, _save);
			_player = _server.World.Find(Systems.Get<AccountSystem>().PlayerId);
			// The troops the march set-up models below send (unit 1).
			_player.Units[1] = 1000;
			_worldMap = Systems.Get<WorldMapSystem>();
			// The login asks for the base's place.
			GameStart.RunUntil(() => _worldMap.IsPlayerAbleToAccessWorldmap);
		}

		public void Dispose()
		{
			GameStart.Restart();
			_server.Stop();
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		[Fact]
		public void TheMapAroundTheBaseHoldsTheBaseWhereTheServerPutIt()
		{
			WorldMapObject serverBase = _server.World.BaseOf(_player);
			Assert.Equal(serverBase.Position.TilePosition.X, _worldMap.PlayerBasePosition.X);
			Assert.Equal(serverBase.Position.TilePosition.Y, _worldMap.PlayerBasePosition.Y);

			_worldMap.WorldmapObjectsRequest(_worldMap.PlayerBasePosition);
			GameStart.RunUntil(() => _worldMap.GetObjectById(serverBase.Id) != null);
			Assert.Equal(_player.Id, _worldMap.GetObjectAt(_worldMap.PlayerBasePosition).PlayerBaseData.OwnerId);

			// On the world map, the base tapped: its own info box, whose enter button takes the player into the base.
			IGameStateTrackingSystem gameState = Systems.Get<IGameStateTrackingSystem>();
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
			Press(Tap<OwnPlayerBaseInfoBox>(serverBase), "Enter base");
			GameStart.RunUntil(() => gameState.GetCurrentGameState() == GameStateEnum.PLAYER_BASE);

			Assert.Equal(Statuses.Rejected, Send(new WorldMapObjectQueryCommand(new List<long> { 424242 }, false, false)).State);
		}

		[Fact]
		public void TheDebugToolsBlockTheWorldMapsInputWhileTheyAreOpen()
		{
			new GameObject("WorldInputs").AddComponent<ElroRia.Millenium.Inputs.World.WorldInputsController>();
			Engine.RunFrame(0.02f);
			var blocked = new List<bool>();
			Action<ElroRia.Millenium.Inputs.World.Events.WorldInputsDisabledEvent> disabled = e => blocked.Add(true);
			Action<ElroRia.Millenium.Inputs.World.Events.WorldInputsEnabledEvent> enabled = e => blocked.Add(false);
			EventsManager.AddListener(disabled);
			EventsManager.AddListener(enabled);
			try
			{
				EventsManager.SendEvent(new OpenDebugTools());
				Assert.Equal(new[] { true }, blocked);
				EventsManager.SendEvent(new CloseDebugTools());
				Assert.Equal(new[] { true, false }, blocked);
			}
			finally
			{
				EventsManager.RemoveListener(disabled);
				EventsManager.RemoveListener(enabled);
			}
		}

		[Fact]
		public void TheFootersMainButtonSwitchesBetweenTheBaseAndTheWorldMap()
		{
			// The HUD's footer, spawned by the HUD loader from its shipped view.
			HudFooter footer = null;
			GameStart.RunUntil(() => (footer = GameStart.Shown<HudFooter>()) != null);
			IGameStateTrackingSystem gameState = Systems.Get<IGameStateTrackingSystem>();
			Assert.Equal(GameStateEnum.PLAYER_BASE, gameState.GetCurrentGameState());
			var changes = new List<GameStateEnum>();
			Action<GameStateChangedEvent> seen = e => changes.Add(e.ActiveGameState);
			EventsManager.AddListener(seen);

			UnityEngine.UI.Button main = footer.transform.Find("Main").GetComponentInChildren<UnityEngine.UI.Button>();
			main.onClick.Invoke();
			Assert.Equal(GameStateEnum.WORLD_MAP, gameState.GetCurrentGameState());
			// Its header's position label reads where the map is: over the base.
			Assert.Equal($"R{_player.RegionId} X:{_worldMap.PlayerBasePosition.X} Y:{_worldMap.PlayerBasePosition.Y}",
				GameStart.Shown<ElroRia.Millenium.UI.Widgets.Buttons.WorldMapPositionIndicator>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			// The world map shows the button that takes the map back to the base.
			ElroRia.Millenium.WorldMap.Widgets.PlayerBasePositionButton toBase = null;
			GameStart.RunUntil(() => (toBase = GameStart.Shown<ElroRia.Millenium.WorldMap.Widgets.PlayerBasePositionButton>()) != null);
			WorldMapCoordinates shown = null;
			Action<ChangeWorldMapPositionEvent> onMove = e => shown = e.WorldMapCoordiantes;
			EventsManager.AddListener(onMove);
			GameStart.Press(toBase.GetComponentInChildren<ExpandingButton>());
			EventsManager.RemoveListener(onMove);
			Assert.Equal(_worldMap.PlayerBasePosition, shown);
			main.onClick.Invoke();
			Assert.Equal(GameStateEnum.PLAYER_BASE, gameState.GetCurrentGameState());
			GameStart.RunUntil(() => !toBase.IsInitialized);
			Assert.Equal(new[] { GameStateEnum.WORLD_MAP, GameStateEnum.PLAYER_BASE }, changes);
			EventsManager.RemoveListener(seen);
		}

		[Fact]
		public void ABookmarkIsCreatedAndEditedInItsDialogsThenDeletedFromTheBookmarkList()
		{
			PELSALIA.Millennium.WorldMapBookmarksController bookmarks = _worldMap.BookmarksController;
			WorldMapCoordinates place = new WorldMapCoordinates(_player.RegionId, 10, 20);
			// The info box's bookmark button: no bookmark there yet, so the create dialog.
			EventsManager.SendEvent(new OpenDialog().Set("CreateBookmarkDialog", new BookmarkDialogParameters(place)));
			CreateBookmarkDialog create = Opened<CreateBookmarkDialog>();
			Assert.Contains("X:10 Y:20", create.GetComponentsInChildren<LabelWidget>().Single(l => l.transform.parent.name == "Coordinates").GetComponent<TMPro.TextMeshProUGUI>().text);
			create.GetComponentInChildren<UnityEngine.UI.InputField>().text = "Mine";
			Toggle(create, "Enemy").isOn = true;
			Press(create);
			GameStart.RunUntil(() => bookmarks.GetWorldMapBookmarksList().Exists(b => b.Name == "Mine"));
			Assert.Equal(WorldMapBookmarkType.Enemy, Assert.Single(_player.Bookmarks).Type);

			// The button again: now the edit dialog, filled with the bookmark.
			EventsManager.SendEvent(new OpenDialog().Set("EditBookmarkDialog", new BookmarkDialogParameters(place)));
			EditBookmarkDialog edit = Opened<EditBookmarkDialog>();
			Assert.Equal("Mine", edit.GetComponentInChildren<UnityEngine.UI.InputField>().text);
			edit.GetComponentInChildren<UnityEngine.UI.InputField>().text = "Home";
			Toggle(edit, "Friend").isOn = true;
			Press(edit);
			GameStart.RunUntil(() => _player.Bookmarks.Exists(b => b.Name == "Home" && b.Type == WorldMapBookmarkType.Friend));

			// A second start lists what the server keeps.
			EventsManager.SendEvent(new GetWorldMapBookmarksEvent());
			GameStart.RunUntil(() => bookmarks.GetWorldMapBookmarksList().Count == 1 && bookmarks.GetWorldMapBookmarksList()[0].Name == "Home");

			// The map's bookmark list: its entry's go-to button takes the map there.
			EventsManager.SendEvent(new OpenScreen().Set("WorldMapBookmarkScreen", new ScreenParameters()));
			WorldMapBookmarkEntry entry = Assert.Single(Opened<WorldMapBookmarkScreen>().GetComponentsInChildren<WorldMapBookmarkEntry>());
			Assert.Contains(entry.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text.Contains("Home"));
			WorldMapCoordinates shown = null;
			Action<ChangeWorldMapPositionEvent> onMove = e => shown = e.WorldMapCoordiantes;
			EventsManager.AddListener(onMove);
			Button(entry, "GoTo").onClick.Invoke();
			EventsManager.RemoveListener(onMove);
			Assert.Equal(place, shown);

			// Its delete button, then the dialog's OK; the list opened by the world map header's button, tapped twice: one list.
			ExpandingButton header = null;
			GameStart.RunUntil(() => (header = GameStart.Shown<ElroRia.Millenium.Hud.Widgets.HudHeaderWorldMap.HudHeaderWorldMap>()?.transform.Find("Bookmarks").GetComponentInChildren<ExpandingButton>()) != null);
			GameStart.Press(header);
			WorldMapBookmarkScreen list = Opened<WorldMapBookmarkScreen>();
			GameStart.Press(header);
			Button(Assert.Single(list.GetComponentsInChildren<WorldMapBookmarkEntry>()), "Delete").onClick.Invoke();
			Press(Opened<DialogWithLabel>());
			GameStart.RunUntil(() => bookmarks.GetWorldMapBookmarksList().Count == 0);
			Assert.Empty(_player.Bookmarks);
			GameStart.RunUntil(() => list.GetComponentsInChildren<WorldMapBookmarkEntry>().Length == 0);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<WorldMapBookmarkScreen>());
			// With none left, the list's title bar: its Back closes it.
			list = GameStart.Shown<WorldMapBookmarkScreen>();
			ScreenTitleBarBase titleBar = list.GetComponentInChildren<ScreenTitleBarBase>();
			Assert.Contains("Bookmarks", titleBar.GetComponentsInChildren<TMPro.TMP_Text>().Select(t => t.text));
			GameStart.Press(titleBar.GetComponentInChildren<ExpandingButton>());
			GameStart.RunUntil(() => !list.IsInitialized);

			// The header's jump button: the coordinates dialog, whose OK takes the map to the tile typed.
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Hud.Widgets.HudHeaderWorldMap.HudHeaderWorldMap>().transform.Find("JumpToCoordinates").GetComponentInChildren<ExpandingButton>());
			DialogWithRegionCoordinates jump = Opened<DialogWithRegionCoordinates>();
			UnityEngine.UI.InputField[] fields = jump.GetComponentsInChildren<UnityEngine.UI.InputField>();
			fields[1].text = "30";
			// Y still empty: the OK is refused, the dialog stays open and says so, the map does not move.
			shown = null;
			EventsManager.AddListener(onMove);
			jump.GetComponentInChildren<DialogActionBar>().AffirmativeButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			EventsManager.RemoveListener(onMove);
			Assert.Equal(new object[] { true, null, true }, new object[] { jump.IsInitialized, shown,
				jump.GetComponentsInChildren<LabelWidget>().Single(l => l.transform.parent.name == "Description").Visible });
			fields[2].text = "40";
			EventsManager.AddListener(onMove);
			Press(jump);
			EventsManager.RemoveListener(onMove);
			Assert.Equal(new WorldMapCoordinates(_player.RegionId, 30, 40), shown);

			// The header's spaceport button takes the map to the region's first spaceport; pressed again, to the next one.
			ExpandingButton spaceport = GameStart.Shown<ElroRia.Millenium.Hud.Widgets.HudHeaderWorldMap.HudHeaderWorldMap>().transform.Find("Spaceport").GetComponentInChildren<ExpandingButton>();
			EventsManager.AddListener(onMove);
			GameStart.Press(spaceport);
			Assert.Equal(_worldMap.GetSpaceportCoordinatesAt(0), shown);
			GameStart.Press(spaceport);
			EventsManager.RemoveListener(onMove);
			Assert.Equal(_worldMap.GetSpaceportCoordinatesAt(1), shown);

			// A blank name: the server refuses it, and the player is told.
			EventsManager.SendEvent(new OpenDialog().Set("CreateBookmarkDialog", new BookmarkDialogParameters(place)));
			CreateBookmarkDialog blank = Opened<CreateBookmarkDialog>();
			blank.GetComponentInChildren<UnityEngine.UI.InputField>().text = "";
			GameStart.RunUntilEvent<ElroRia.Millenium.UI.Events.Dialog.OpenErrorDialog>(() => Press(blank));
			Assert.Empty(_player.Bookmarks);
		}

		[Fact]
		public void ABookmarkEditedToABlankNameIsRefusedWithTheEmptyNamesText()
		{
			WorldMapCoordinates place = new WorldMapCoordinates(_player.RegionId, 10, 20);
			EventsManager.SendEvent(new OpenDialog().Set("CreateBookmarkDialog", new BookmarkDialogParameters(place)));
			CreateBookmarkDialog create = Opened<CreateBookmarkDialog>();
			create.GetComponentInChildren<UnityEngine.UI.InputField>().text = "Mine";
			Press(create);
			GameStart.RunUntil(() => _worldMap.BookmarksController.GetWorldMapBookmarksList().Exists(b => b.Name == "Mine"));

			EventsManager.SendEvent(new OpenDialog().Set("EditBookmarkDialog", new BookmarkDialogParameters(place)));
			EditBookmarkDialog edit = Opened<EditBookmarkDialog>();
			edit.GetComponentInChildren<UnityEngine.UI.InputField>().text = "";
			GameStart.RunUntilEvent<ElroRia.Millenium.UI.Events.Dialog.OpenErrorDialog>(() => Press(edit));
			Assert.Contains(Opened<GenericDialog>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Enter a name.");
		}

		[Fact]
		public void ABasesInfoBoxRefreshedByItsOwnersInfo_ListsOnlyItsNewButtons()
		{
			PlayerState owner = _server.World.Register("device-2", null, "secret", "en", "US");
			owner.UnitTasks.Add(new PlayerState.CombatTask { WodId = 101, Amount = 10, EndsAt = DateTime.UtcNow });
			EnemyPlayerBaseInfoBox box = Tap<EnemyPlayerBaseInfoBox>(_server.World.BaseOf(owner));
			// The owner's info (its might) rebuilds the action bar's rows.
			GameStart.RunUntil(() => box.transform.Find("PowerText").GetComponentInChildren<TMPro.TextMeshProUGUI>()?.text == "30"
				&& box.GetComponentsInChildren<DefaultButtonWidget>().Length > 0);
			Assert.Equal(box.GetComponentsInChildren<DefaultButtonWidget>(), box.GetComponentInChildren<MultilineActionBar>().GetAllButtons());
		}

		[Fact]
		public void TheAttackButtonOfABasesInfoBoxOpensTheMarchSetupWhoseButtonsSendTheTroopsHeld()
		{
			HoldTroops(8);
			PlayerState owner = _server.World.Register("device-2", null, "secret", "en", "US");
			// The owner's training of 10 riflemen (might 3 each) ended while it sent no request.
			owner.UnitTasks.Add(new PlayerState.CombatTask { WodId = 101, Amount = 10, EndsAt = DateTime.UtcNow });
			WorldMapObject enemy = _server.World.BaseOf(owner);

			// The player taps the enemy base: its info box's attack button opens the set-up, which asks for the units' deployment stats.
			EnemyPlayerBaseInfoBox box = Tap<EnemyPlayerBaseInfoBox>(enemy);
			// It names the base's owner and shows the owner's might as of now, its finished training counted, from the server's player info.
			GameStart.RunUntil(() => box.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == enemy.PlayerBaseData.Name)
				&& box.transform.Find("PowerText").GetComponentInChildren<TMPro.TextMeshProUGUI>()?.text == "30");
			// Closed, then tapped again past the tracker's 90-second clean-up with no new segment: it still names the owner.
			EventsManager.SendEvent(new ElroRia.Millenium.WorldMap.Widgets.Events.CloseInfoBoxEvent());
			GameStart.RunUntil(() => !box.IsInitialized);
			for (int second = 0; second < 91; second++)
				Engine.RunFrame(1f);
			WorldMapObject tapped = _worldMap.GetObjectById(enemy.Id);
			EventsManager.SendEvent(new WorldMapObjectClickedEvent().Set(tapped, _worldMap.GetObjectType(tapped), (WorldMapCoordinates)enemy.Position));
			box = ShownInfoBox<EnemyPlayerBaseInfoBox>();
			Assert.Equal(owner.Name, box.transform.Find("OwnerText").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			GameStart.RunUntilEvent<DeploymentInfoUpdatedEvent>(() => Press(box, "Attack"));
			GameStart.RunUntil(() => !box.IsInitialized);
			MarchSetupScreen setup = Opened<MarchSetupScreen>();
			Assert.Contains(Assert.Single(setup.GetComponentsInChildren<MarchUnitEntry>()).GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "8");
			// A beginner's base marches faster: the boost's game constant.
			Assert.Contains(setup.GetComponentInChildren<MarchBoostEntry>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text.Contains("x2 faster"));
			UnityEngine.UI.Button deploy = Button(setup, "Deploy");
			Assert.False(deploy.interactable);

			// Its queue button takes every troop the march holds; its deploy button sends them.
			Button(setup, "QueueMax").onClick.Invoke();
			Assert.True(deploy.interactable);
			string travel = deploy.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).Single(t => t.Contains(":"));
			deploy.onClick.Invoke();
			MarchSystem marches = Systems.Get<MarchSystem>();
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 1 && !setup.IsInitialized);
			March sent = marches.GetPlayerMarches()[0];
			Assert.Equal(MarchType.Attack, sent.MarchData.Type);
			// The march takes the travel time the deploy button showed, boosted (to the second).
			Assert.InRange(sent.DurationData.SecondsDuration - TimeSpan.Parse(travel).TotalSeconds, 0, 1);
			Assert.Equal(enemy.Id, sent.TargetWorldMapObjectId);
			Assert.Equal(8, _server.World.Marches[sent.MarchData.Id].March.MarchData.PrivateData.Army.Units.Single(u => u.WodId == 101).Amount);
			// The base's units left with it.
			GameStart.RunUntil(() => Systems.Get<UnitsSystem>().GetOwnedCount(101) == 0);

			// With wounded units waiting for a hospital the base has yet to build, the set-up opened again offers
			// its heal shortcut, which cannot be pressed.
			PlayerState.Add(_player.Hospitalized, 101, 3);
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => Systems.Get<UnitsSystem>().GetAvailableToHospitalizeUnits() == 3);
			GameStart.RunUntilEvent<DeploymentInfoUpdatedEvent>(() => Press(Tap<EnemyPlayerBaseInfoBox>(enemy), "Attack"));
			setup = Opened<MarchSetupScreen>();
			Assert.False(Button(setup, "Heal").interactable);
		}

		[Fact]
		public void TheFreeTilesTeleportButtonAsksInTheItemsDialogWhoseUseButtonMovesTheBase()
		{
			const int teleportItem = 4401;
			_player.AddConsumables(teleportItem, 1);
			// What the inventory notice sends.
			Systems.Get<ISendCommand>().SendCommand(new UpdatePlayerInventoryCommand());
			GameStart.RunUntil(() => Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(teleportItem) == 1);
			WorldMapCoordinates target = new WorldMapCoordinates(_player.RegionId, _worldMap.PlayerBasePosition.X + 5, _worldMap.PlayerBasePosition.Y);

			// The tapped free tile's info box: its teleport button, then the item's dialog and its use button.
			Press(TapTile<FreeTileInfoBox>(target), "Teleport");
			ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog dialog = Opened<ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog>();
			Assert.Equal(1, _player.ConsumableCount(teleportItem));
			Press(dialog);
			GameStart.RunUntil(() => _worldMap.PlayerBasePosition.X == target.X);
			Assert.Equal(target.X, _server.World.BaseOf(_player).Position.TilePosition.X);
			Assert.Equal(_player.BaseId, _worldMap.GetObjectAt(target).Id);
			Assert.Equal(0, _player.ConsumableCount(teleportItem));

			// Another region is refused in the generic dialog before the item is asked for; its OK ends the move.
			_player.AddConsumables(teleportItem, 1);
			WorldMapCoordinates elsewhere = new WorldMapCoordinates(_player.RegionId + 1, target.X, target.Y);
			Press(TapTile<LockedInfoBox>(elsewhere), "Teleport");
			GenericDialog refused = Opened<GenericDialog>();
			Assert.Contains(refused.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Your base can only move within its own region.");
			refused.GetComponentInChildren<DialogActionBar>().NegativeButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.RunUntil(() => !refused.IsInitialized);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog>().Where(d => d.IsInitialized));
			Assert.Equal(target.X, _server.World.BaseOf(_player).Position.TilePosition.X);
			Assert.Equal(1, _player.ConsumableCount(teleportItem));
		}

		[Fact]
		public void ATeleportOntoUnstableTerrainWarnsHowLongTheBaseMayStayThere()
		{
			const int teleportItem = 4401;
			_player.AddConsumables(teleportItem, 1);
			Systems.Get<ISendCommand>().SendCommand(new UpdatePlayerInventoryCommand());
			GameStart.RunUntil(() => Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(teleportItem) == 1);
			// The shipped region's unstable terrain, east of the base (the region's data loads on the first ask).
			WorldMapCoordinates unstable = new WorldMapCoordinates(_player.RegionId, 400, 384);
			GameStart.RunUntil(() => _worldMap.GetTileTypeAt(unstable) == WorldMapObjectType.UnstableTerrain);

			// Its info box's teleport button: the warning gives the game constant's time; its OK goes on to the item.
			Press(TapTile<UnstableTerrainInfoBox>(unstable), "Teleport");
			GenericDialog warning = Opened<GenericDialog>();
			GameStart.RunUntil(() => warning.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text.Contains("may stay " + 3600d.ToTimeString() + ",")));
			Press(warning);
			Press(Opened<ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog>());
			GameStart.RunUntil(() => _worldMap.PlayerBasePosition.X == unstable.X);

			// None left: the item dialog's button buys one, for more gems than a new player holds; the dialog saying so
			// shows over the item's, which waits hidden.
			Press(TapTile<FreeTileInfoBox>(new WorldMapCoordinates(_player.RegionId, 379, 384)), "Teleport");
			var item = Opened<ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog>();
			item.GetComponentInChildren<DialogActionBar>().AffirmativeButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			Assert.Equal("InsufficientHardCurrencyDialog", Opened<DialogWithLabel>().name);
			Assert.False(item.gameObject.activeInHierarchy);
		}

		[Fact]
		public void APeaceShieldItemShieldsTheBaseAndAnotherOneWhileShieldedIsConfirmedInItsDialog()
		{
			const int shieldItem = 4601;
			_player.AddConsumables(shieldItem, 2);
			var consumables = Systems.Get<ElroRia.Moonshots.Millenium.Consumables.ConsumablesSystem>();
			var shield = consumables.GetHandler<ElroRia.Moonshots.Millenium.Consumables.Handlers.ConsumablePeaceShieldHandler>();
			int shieldUpdates = 0;
			Action<ServerUpdatedShieldDurationEvent> onShield = e => shieldUpdates++;
			EventsManager.AddListener(onShield);
			// The item's use button in the inventory; the activation, then the base's query, tell the shield.
			consumables.UseConsumableFromInventory(shieldItem, 1);
			GameStart.RunUntil(() => shieldUpdates == 2);
			EventsManager.RemoveListener(onShield);
			Assert.True(shield.IsActive);
			Assert.Equal(_now.AddSeconds(_server.World.PeaceShieldSeconds), _player.ShieldUntil);

			// Shielded already: the dialog asks first, and its OK adds the next shield.
			consumables.UseConsumableFromInventory(shieldItem, 1);
			PeaceShieldConfirmationDialog confirm = Opened<PeaceShieldConfirmationDialog>();
			Assert.Equal(1, _player.ConsumableCount(shieldItem));
			Press(confirm);
			GameStart.RunUntil(() => _player.ConsumableCount(shieldItem) == 0);
			Assert.Equal(_now.AddSeconds(2 * _server.World.PeaceShieldSeconds), _player.ShieldUntil);
		}

		[Fact]
		public void AnAttackUnderTheOwnPeaceShieldIsWarnedOf_CancelKeepsTheShieldAndOkSendsItAndEndsIt()
		{
			// The console's cheat shields the base for an hour.
			Assert.True(Opencoding.CommandHandlerSystem.CommandHandlers.Execute("UpdatePlayerBaseShieldCheat 3600", out string message), message);
			var shield = Systems.Get<ElroRia.Moonshots.Millenium.Consumables.ConsumablesSystem>().GetHandler<ElroRia.Moonshots.Millenium.Consumables.Handlers.ConsumablePeaceShieldHandler>();
			GameStart.RunUntil(() => shield.IsActive);
			WorldMapObject mercenary = MercenaryBaseNearby();
			MarchSystem marches = Systems.Get<MarchSystem>();
			Func<DialogWithLabel> warning = () =>
			{
				MarchSetupModel attack = new MarchSetupModel { MarchType = MarchType.MarchMercenaryBase, OwningBasePosition = _worldMap.GetOwningBasePosition(), Target = mercenary };
				attack.Units[1] = 10;
				marches.MarchSetupHelper.SendMarch(attack);
				GameStart.RunUntil(() => GameStart.Shown<DialogWithLabel>()?.name == "ShieldWarningDialog");
				return GameStart.Shown<DialogWithLabel>();
			};

			// The server refuses the attack for the shield: the warning's cancel sends nothing.
			DialogWithLabel dialog = warning();
			dialog.GetComponentInChildren<DialogActionBar>().NegativeButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.RunUntil(() => !dialog.IsInitialized);
			Assert.Empty(marches.GetPlayerMarches());
			Assert.True(_player.ShieldUntil > _now);
			// Its OK sends the attack again, aggressive: the march leaves and the shield ends.
			Press(warning());
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 1);
			Assert.Equal(DateTime.MinValue, _player.ShieldUntil);
		}

		[Fact]
		public void AGatheringMarchGoesToARevealedVeinMovesWithTheClockAndIsRecalled()
		{
			WorldMapObject vein = _server.World.Scan(_player)[0];
			vein.RevealedVeinData = new RevealedVeinData { LevelAndQualityWodId = 1, SecondsDuration = 3600, CurrentResourceAmount = 2000 };
			vein.UnrevealedVeinData = null;
			MarchSystem marches = Systems.Get<MarchSystem>();
			HoldTroops(8);
			// In an alliance: its own marches, which carry it, still take its reinforcements.
			JoinOwnAlliance();

			// The tapped vein's info box. Its loot view's more button lists the loot the vein's level and quality may give:
			// level 1's box at power 100 holds the time skip and the food pack, not the boost (from power 150).
			RevealedVeinInfoBox box = Tap<RevealedVeinInfoBox>(vein);
			VeinLoot loot = null;
			GameStart.RunUntil(() => (loot = box.GetComponentInChildren<VeinLoot>()) != null && loot.IsInitialized);
			GameStart.Press(loot.transform.Find("More").GetComponentInChildren<DefaultButtonWidget>());
			VeinLootDialog lootDialog = Opened<VeinLootDialog>();
			GameStart.RunUntil(() => lootDialog.GetComponentsInChildren<OneTimeRewardEntry>().Length == 2);
			Assert.Equal(new[] { 3001, 3002 }, lootDialog.GetComponentsInChildren<OneTimeRewardEntry>().Select(entry => entry.Model.WodId).OrderBy(id => id));
			GameStart.Press(lootDialog.transform.Find("CloseButton").GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => !lootDialog.IsInitialized);
			// Its occupy button, then the set-up's buttons.
			Press(box, "Occupy");
			QueueAndDeploy();
			March sent = Assert.Single(marches.GetPlayerMarches());
			Assert.Equal(MarchType.GatherResources, sent.MarchData.Type);
			Assert.Equal(MarchStatus.Outbound, sent.Status);

			// At the vein it gathers; its entry's recall button, then the dialog's OK, call it home for free.
			_now = _now.AddSeconds(sent.DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetMarch(sent.MarchData.Id)?.Status == MarchStatus.Gathering);
			// Its camp, tapped on the map: the mining camp's box, with the load the server tells the owner.
			EventsManager.SendEvent(new MarchClickedEvent().Set(sent.MarchData.Id));
			MiningCampInfoBox camp = ShownInfoBox<MiningCampInfoBox>();
			GameStart.RunUntil(() => camp.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => System.Text.RegularExpressions.Regex.IsMatch(t.text, @"^[\d,]+/[\d,]+$")));
			// Its time: until the level-1 vein's 2,000 are mined at 8 a second, before the 8 units' load of 2,400 is full.
			GameStart.RunUntil(() => camp.transform.Find("Progress").GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => System.Text.RegularExpressions.Regex.IsMatch(t.text, "^00:04:[01][0-9]$")));
			// Its box's reinforce button sends 2 more with the set-up's buttons: there they join the camp (a new version), which
			// gathers on 10 a second from what the 8 mined, as its box shows: the 10 units' load of 3,000, the time until the vein's 2,000 are mined.
			HoldTroops(2);
			Press(camp, "Reinforce");
			QueueAndDeploy();
			March reinforcing = marches.GetPlayerMarches().Single(m => m.MarchData.Id != sent.MarchData.Id);
			_now = _now.AddSeconds(reinforcing.DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 1 && marches.GetMarch(sent.MarchData.Id).MarchData.PrivateData.Army.Units.Sum(u => u.Amount) == 10);
			EventsManager.SendEvent(new MarchClickedEvent().Set(sent.MarchData.Id));
			camp = ShownInfoBox<MiningCampInfoBox>();
			GameStart.RunUntil(() => camp.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => System.Text.RegularExpressions.Regex.IsMatch(t.text, @"^[\d,]+/3,000$")));
			GameStart.RunUntil(() => camp.transform.Find("Progress").GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => TimeSpan.TryParse(t.text, out TimeSpan left) && Math.Abs(left.TotalSeconds - (200 - 0.8 * reinforcing.DurationData.SecondsDuration)) <= 2));
			// Another reinforcement finds the camp gone home first (recalled below): it turns home too.
			HoldTroops(3);
			MarchSetupModel reinforce = Gathering(0);
			reinforce.MarchType = MarchType.KickDefOutsideBase;
			reinforce.TargetMarchId = sent.MarchData.Id;
			reinforce.Units[101] = 3;
			Assert.Equal(Statuses.Resolved, Send(new SendInterceptionMarchCommand(reinforce)).State);
			Button(MarchListEntry(), "Recall").onClick.Invoke();
			Press(Opened<DialogWithLabel>());
			GameStart.RunUntil(() => marches.GetMarch(sent.MarchData.Id) is March back && marches.IsMarchReturning(back));
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Notifications.Widgets.GenericNotificationWidget>()?.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == "March recalled") == true);
			// Turned home, it takes no reinforcement.
			HoldTroops(3);
			Assert.Equal(Statuses.Rejected, Send(new SendInterceptionMarchCommand(reinforce)).State);
			HoldTroops(0);

			// Back home, the server's notice ends it and gives its units back to the base; the reinforcement, there then, comes back after.
			_now = _now.AddSeconds(sent.DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 1 && Systems.Get<UnitsSystem>().GetOwnedCount(101) == 10);
			GameStart.RunUntil(() => marches.IsMarchReturning(Assert.Single(marches.GetPlayerMarches())));
			_now = _now.AddSeconds(sent.DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 0 && Systems.Get<UnitsSystem>().GetOwnedCount(101) == 13);

			// Sent again, to a farther vein, off its base's tile its box's reinforce button sends 2 more with the set-up's buttons, sped up: they
			// meet it on its way and join it (a new version), which goes on with the 15; its camp gathers with them, as its box shows, their load of 4,500.
			WorldMapCoordinates home = _worldMap.PlayerBasePosition;
			vein = _server.World.Scan(_player).OrderBy(v => Math.Abs(v.Position.TilePosition.X - home.X) + Math.Abs(v.Position.TilePosition.Y - home.Y)).Last();
			vein.RevealedVeinData = new RevealedVeinData { LevelAndQualityWodId = 1, SecondsDuration = 3600, CurrentResourceAmount = 2000 };
			vein.UnrevealedVeinData = null;
			Press(Tap<RevealedVeinInfoBox>(vein), "Occupy");
			QueueAndDeploy();
			sent = Assert.Single(marches.GetPlayerMarches());
			_now = _now.AddSeconds(1);
			HoldTroops(2);
			EventsManager.SendEvent(new MarchClickedEvent().Set(sent.MarchData.Id));
			Press(ShownInfoBox<MarchInfoBox>(), "Reinforce");
			QueueAndDeploy();
			World.ServerMarch meeting = _server.World.Marches[marches.GetPlayerMarches().Single(m => m.MarchData.Id != sent.MarchData.Id).MarchData.Id];
			_server.World.SpeedUp(meeting);
			_now = _now.AddSeconds(Math.Ceiling(meeting.Seconds));
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 1 && marches.GetMarch(sent.MarchData.Id) is March joined
				&& joined.MarchData.PrivateData.Army.Units.Sum(u => u.Amount) == 15 && joined.Status == MarchStatus.Outbound);
			_now = _now.AddSeconds(sent.DurationData.SecondsDuration);
			EventsManager.SendEvent(new MarchClickedEvent().Set(sent.MarchData.Id));
			camp = ShownInfoBox<MiningCampInfoBox>();
			GameStart.RunUntil(() => camp.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => System.Text.RegularExpressions.Regex.IsMatch(t.text, @"^[\d,]+/4,500$")));
		}

		[Fact]
		public void AMovingMarchsEntryInTheHudsMarchListShowsWhereItIsOnItsWay()
		{
			WorldMapCoordinates home = _worldMap.PlayerBasePosition;
			WorldMapObject vein = _server.World.Scan(_player).OrderBy(v => Math.Abs(v.Position.TilePosition.X - home.X) + Math.Abs(v.Position.TilePosition.Y - home.Y)).Last();
			vein.RevealedVeinData = new RevealedVeinData { LevelAndQualityWodId = 1, SecondsDuration = 3600 };
			vein.UnrevealedVeinData = null;
			MarchSystem marches = Systems.Get<MarchSystem>();
			SendMarch(Gathering(vein.Id));
			March sent = Assert.Single(marches.GetPlayerMarches());
			// The march moves with the client's clock from its movement data.
			GameStart.RunUntil(() => marches.GetMarchPosition(sent) != null && marches.GetMarchPosition(sent) != home);

			// The march's entry in the HUD's march list is where the march is now.
			MarchManagerInfoBox entry = MarchListEntry();
			MarchManagerScreenEdgeWidget edge = GameStart.Shown<MarchManagerScreenEdgeWidget>();
			Assert.Equal(sent.MarchData.Id, entry.Model.March.MarchData.Id);
			WorldMapCoordinates shown = entry.Model.Coordinates, there = (WorldMapCoordinates)vein.Position;
			Assert.NotNull(shown);
			Assert.InRange(shown.X, Math.Min(home.X, there.X), Math.Max(home.X, there.X));
			Assert.InRange(shown.Y, Math.Min(home.Y, there.Y), Math.Max(home.Y, there.Y));
			// (the list takes the position when it is built, which may be while the march is still on its home tile)
			Assert.NotEqual(there, shown);

			// Half way, its entry's recall button: the recall item's dialog, whose use button turns it home from there.
			_player.AddConsumables(4403, 1);
			Systems.Get<ISendCommand>().SendCommand(new UpdatePlayerInventoryCommand());
			GameStart.RunUntil(() => Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(4403) == 1);
			_now = _now.AddSeconds(sent.DurationData.SecondsDuration / 2);
			Button(entry, "Recall").onClick.Invoke();
			Press(Opened<ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialog>());
			GameStart.RunUntil(() => marches.IsMarchReturning(marches.GetMarch(sent.MarchData.Id)));
			Assert.Equal(0, _player.ConsumableCount(4403));
			// On its way home its entry shows where it is, as on its way out.
			WorldMapCoordinates turned = (WorldMapCoordinates)_server.World.Marches[sent.MarchData.Id].From;
			GameStart.RunUntil(() => (entry = edge.GetComponentInChildren<EntryList>()?.GetEntryWidget(0) as MarchManagerInfoBox)?.Model.March.MarchData.Id == sent.MarchData.Id
				&& marches.IsMarchReturning(entry.Model.March) && entry.Model.Coordinates != null);
			shown = entry.Model.Coordinates;
			Assert.InRange(shown.X, Math.Min(home.X, turned.X), Math.Max(home.X, turned.X));
			Assert.InRange(shown.Y, Math.Min(home.Y, turned.Y), Math.Max(home.Y, turned.Y));
			Assert.NotEqual(home, shown);
			Assert.NotEqual(there, shown);
			// Its entry's Go to button opens the march's box on the map.
			UnityEngine.UI.Button goTo = Button(entry, "Goto");
			Assert.Equal("Go to", goTo.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			goTo.onClick.Invoke();
			Assert.Equal(sent.MarchData.Id, ShownInfoBox<MarchInfoBox>().Model.March.MarchData.Id);
		}

		[Fact]
		public void TheRallyButtonOfABasesInfoBoxAsksTheSetUpTimeThenTheRallyLeavesWithTheTroopsQueued_ASecondWhileItSetsUpIsNotSent()
		{
			// A rally needs an alliance and a finished war room (the base's query tells it, with the troops).
			_player.Buildings[4] = 300601;
			HoldTroops(8);
			JoinOwnAlliance();
			WorldMapObject enemy = _server.World.BaseOf(_server.World.Register("device-2", null, "secret", "en", "US"));

			// The tapped base's info box: its rally button, the set-up time dialog, its second time (an hour), its OK.
			Press(Tap<EnemyPlayerBaseInfoBox>(enemy), "Rally");
			SetupRallyDialog times = Opened<SetupRallyDialog>();
			times.GetComponentInChildren<ControlGroup>().GetComponentsInChildren<UnityEngine.UI.Button>()[1].onClick.Invoke();
			Press(times);

			// Then the march set-up: its queue and deploy buttons.
			QueueAndDeploy();
			March rally = Assert.Single(Systems.Get<MarchSystem>().GetPlayerMarches());
			Assert.Equal(MarchType.Rally, rally.MarchData.Type);
			Assert.Equal(MarchStatus.SettingUp, rally.Status);
			Assert.Equal(3600, rally.DurationData.SecondsDuration);
			Assert.Equal(8, rally.MarchData.PrivateData.Army.Units.Single(u => u.WodId == 101).Amount);

			// A second rally while this one sets up: its deploy button opens the refusal's dialog, whose OK closes the set-up unsent.
			HoldTroops(8);
			Press(Tap<EnemyPlayerBaseInfoBox>(enemy), "Rally");
			Press(Opened<SetupRallyDialog>());
			MarchSetupScreen second = Opened<MarchSetupScreen>();
			Button(second, "QueueMax").onClick.Invoke();
			Button(second, "Deploy").onClick.Invoke();
			GenericDialog refused = Opened<GenericDialog>();
			Assert.Contains(refused.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Your rally is still setting up: you can set up one rally at a time.");
			Press(refused);
			GameStart.RunUntil(() => !second.IsInitialized);
			Assert.Single(Systems.Get<MarchSystem>().GetPlayerMarches());
		}

		[Fact]
		public void TheScoutButtonOfABasesInfoBoxOpensTheScoutDialogWhoseButtonPaysForTheScouts()
		{
			const int metal = 10;
			_player.Stats[metal] = 150;
			WorldMapObject otherBase = _server.World.BaseOf(_server.World.Register("device-2", null, "secret", "en", "US"));
			// The tapped base's info box: its scout button.
			Press(Tap<EnemyPlayerBaseInfoBox>(otherBase), "Scout");
			SetupScoutDialog dialog = Opened<SetupScoutDialog>();
			// The button over the target's portrait, which opens its owner's profile, says so.
			Assert.Equal("Profile", dialog.transform.Find("IconButton").GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text);
			// A level 1 base costs 100 metal to scout.
			Assert.Contains(dialog.GetComponentInChildren<ElroRia.Millenium.GameResources.Widgets.Cost.ResourceCostEntry>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "100");

			dialog.GetComponentInChildren<GenericActionBar>().GetButton(1).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			MarchSystem marches = Systems.Get<MarchSystem>();
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 1 && !dialog.IsInitialized);
			Assert.Equal(otherBase.Id, marches.GetPlayerMarches()[0].TargetWorldMapObjectId);
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().GetStatValueById(metal) == 50);
			// At the base the scouts' report arrives in the mail, naming its owner.
			_now = _now.AddSeconds(marches.GetPlayerMarches()[0].DurationData.SecondsDuration);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Mail.MailSystem>().GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 1);
			Assert.Equal("Scouted " + otherBase.PlayerBaseData.Name, Systems.Get<ElroRia.Millenium.Mail.MailSystem>().GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report)[0].HeaderLine0Text);

			// The 50 metal left do not pay for another.
			MarchSetupModel again = new MarchSetupModel { MarchType = MarchType.Scout, OwningBasePosition = _worldMap.GetOwningBasePosition(), TargetWorldMapObjectId = otherBase.Id };
			Assert.Equal(Statuses.Rejected, Send(new SendScoutingMarchCommand(again)).State);
		}

		[Fact]
		public void AScoutReportsDetailsTellOfTheScoutedPlayersResourcesAndUnits()
		{
			_player.Stats[10] = 100;
			PlayerState other = _server.World.Register("device-2", null, "secret", "en", "US");
			other.Units[101] = 7;
			MarchSetupModel scout = new MarchSetupModel { MarchType = MarchType.Scout, OwningBasePosition = _worldMap.GetOwningBasePosition(), TargetWorldMapObjectId = _server.World.BaseOf(other).Id };
			Assert.Equal(Statuses.Resolved, Send(new SendScoutingMarchCommand(scout)).State);
			MarchSystem marches = Systems.Get<MarchSystem>();
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 1);
			_now = _now.AddSeconds(marches.GetPlayerMarches()[0].DurationData.SecondsDuration);
			ElroRia.Millenium.Mail.MailSystem mails = Systems.Get<ElroRia.Millenium.Mail.MailSystem>();
			GameStart.RunUntil(() => mails.GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 1);

			// The report, opened from the mails screen: its scouting modules list the scouted player's metal and units.
			OpenTheReport();
			Func<string, string> scouted = name => UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Mail.Widgets.MailScoutingGridEntry>()
				.FirstOrDefault(e => e.transform.Find("Name").GetComponent<UnityEngine.UI.Text>().text == name)?.transform.Find("Amount").GetComponent<UnityEngine.UI.Text>().text;
			GameStart.RunUntil(() => scouted("Metal") != null && scouted("Rifleman") != null);
			Assert.Equal(((long)other.StatValue(10)).ToString("N0", System.Globalization.CultureInfo.GetCultureInfo("en-US")), scouted("Metal"));
			Assert.Equal("7", scouted("Rifleman"));
		}

		[Fact]
		public void AnOccupyingMarchSpedUpByAnItemStaysOnItsTile()
		{
			MarchSystem marches = Systems.Get<MarchSystem>();
			const int speedUpItem = 4402;
			_player.AddConsumables(speedUpItem, 1);
			HoldTroops(8);
			_player.HeroName = "Abraham";
			// A tapped free tile's info box: its occupy button, then the set-up's buttons, its commander (the hero) taken along.
			WorldMapCoordinates tile = new WorldMapCoordinates(_player.RegionId, _worldMap.PlayerBasePosition.X - 60, _worldMap.PlayerBasePosition.Y);
			Press(TapTile<FreeTileInfoBox>(tile), "Occupy");
			GameStart.Press(Opened<MarchSetupScreen>().GetComponentInChildren<MarchCommanderEntry>().GetComponentInChildren<ToggleButtonWidget>());
			QueueAndDeploy();
			long occupying = marches.GetPlayerMarches().Find(m => m.MarchData.Type == MarchType.OccupyTile).MarchData.Id;

			// Half way, the item doubles the beginner's boosted speed, up to the highest (3 tiles a second), for the 30 tiles left: the march list entry's speed-up button, the speed-up screen's item, its use button.
			Systems.Get<ISendCommand>().SendCommand(new UpdatePlayerInventoryCommand());
			GameStart.RunUntil(() => Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(speedUpItem) == 1);
			_now = _now.AddSeconds(15);
			// The moving march's boxes (its box on the map, its march list entry) show its speed against the highest: the beginner's twice the units' speed of 3 times.
			Func<Widget, string> speed = box => box?.GetComponentInChildren<ElroRia.Millenium.Consumables.Widgets.Dialogs.MarchBoost>()?.GetComponentInChildren<UnityEngine.UI.Text>().text;
			EventsManager.SendEvent(new MarchClickedEvent().Set(occupying));
			MarchInfoBox box = ShownInfoBox<MarchInfoBox>();
			GameStart.RunUntil(() => speed(box) == "x2 / x3");
			MarchManagerInfoBox listed = MarchListEntry();
			GameStart.RunUntil(() => speed(listed) == "x2 / x3");
			UnityEngine.UI.Button speedUp = Button(listed, "SpeedUp");
			Assert.True(speedUp.IsInteractable());
			speedUp.onClick.Invoke();
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Scripts.MarchSpeedUp.MarchSpeedUpScreen>() != null && GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry>() != null);
			// Its task is the march's, shown while the march moves.
			Assert.Equal(occupying, GameStart.Shown<ElroRia.Millenium.Scripts.MarchSpeedUp.MarchSpeedUpScreenTaskWidget>().Model.ActiveTask.UniqueIdPerType);
			// Its time left counts down with the march.
			TMPro.TextMeshProUGUI timeLeft = GameStart.Shown<ElroRia.Millenium.Scripts.MarchSpeedUp.MarchSpeedUpScreenTaskWidget>().GetComponentInChildren<ElroRia.Millenium.UI.Widgets.ProgressBars.TaskProgressBar>().GetComponentInLayoutSlot<LabelWidget>("Remaining").GetComponent<TMPro.TextMeshProUGUI>();
			string openedOn = timeLeft.text;
			GameStart.RunUntil(() => timeLeft.text != openedOn);
			var item = UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry>().First(e => e.Model.ConsumableId == speedUpItem && e.Model.InitialActionType == ElroRia.Millenium.Consumables.Widgets.ConsumableEntry.ActionType.Use);
			Assert.Equal("March speed-up +100%", item.transform.Find("Name").GetComponentInChildren<TMPro.TMP_Text>().text + " " + item.transform.Find("EffectValue").GetComponentInChildren<TMPro.TMP_Text>().text);
			item.transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.Shown<SliderWithInputField>().OnEndEdit("1");
			DefaultButtonWidget use = GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons.ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>();
			Assert.Equal("Use", use.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			GameStart.Press(use);
			GameStart.RunUntil(() => marches.GetMarch(occupying).DurationData.SecondsDuration == 10);
			Assert.Equal(0, _player.ConsumableCount(speedUpItem));
			// Sped up, its box shows it at the highest speed once the speed-up screen is closed (the back key).
			Input.PressKey(KeyCode.Escape);
			EventsManager.SendEvent(new MarchClickedEvent().Set(occupying));
			GameStart.RunUntil(() => speed(GameStart.Shown<MarchInfoBox>()) == "Max speed");

			_now = _now.AddSeconds(10);
			GameStart.RunUntil(() => marches.GetMarch(occupying).Status == MarchStatus.Stationed);
			// It stands with no time to end, so the client never times it out of its march list.
			Assert.Equal(0, marches.GetMarchModel(occupying).TimeoutTimestamp);
			// Its occupation's report, opened from the mails screen: the tile it holds, its hero, and its 8 riflemen under its troops.
			ElroRia.Millenium.Mail.MailSystem mails = Systems.Get<ElroRia.Millenium.Mail.MailSystem>();
			GameStart.RunUntil(() => mails.GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 1);
			Assert.Equal($"Your march occupies Region {tile.RegionId} ({tile.X}, {tile.Y})", mails.GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report)[0].HeaderLine0Text);
			OpenTheReport();
			ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.CostsAndBenefitsRewardEntry troops = null;
			GameStart.RunUntil(() => (troops = GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailDetailsReportWidget>()?.GetComponentInChildren<ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.CostsAndBenefitsRewardEntry>()) != null);
			Assert.Equal(("Rifleman", "8"), (troops.Model.Description, troops.Model.RewardAmountLocalizedText));
			Assert.Equal(("Abraham", "Level 1"), (GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailReportHeroWidget>().transform.Find("Name").GetComponentInChildren<TMPro.TextMeshProUGUI>().text,
				GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailReportHeroWidget>().transform.Find("Level").GetComponentInChildren<TMPro.TextMeshProUGUI>().text));
			Assert.Contains(GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailDetailsReportWidget>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Troops");
			// Logged in again, the client is told of the march at once; tapped on its tile, the stationed march's box offers it home.
			GameStart.Restart();
			GameStart.StartAndLogIn(_server, _save);
			marches = Systems.Get<MarchSystem>();
			GameStart.RunUntil(() => marches.GetMarch(occupying)?.Status == MarchStatus.Stationed);
			EventsManager.SendEvent(new MarchClickedEvent().Set(occupying));
			Press(ShownInfoBox<StationedMarchInfoBox>(), "Recall");
			Press(Opened<DialogWithLabel>());
			GameStart.RunUntil(() => marches.IsMarchReturning(marches.GetMarch(occupying)));
		}

		[Fact]
		public void AnAttackArrivesAtAnotherBaseAndTheMoreUnitsWin()
		{
			PlayerState defender = _server.World.Register("device-2", null, "secret", "en", "US");
			defender.Units[1] = 3;
			MarchSetupModel attack = Gathering(0);
			attack.MarchType = MarchType.Attack;
			attack.Target = _server.World.BaseOf(defender);
			SendMarch(attack);
			BattleTracker battles = Systems.Get<MarchSystem>().BattleTracker;
			Assert.False(battles.DidAttack(defender.Id));

			_now = _now.AddSeconds(Systems.Get<MarchSystem>().GetPlayerMarches()[0].DurationData.SecondsDuration);
			GameStart.RunUntil(() => battles.DidWinAttackAgainst(defender.Id));
			Assert.True(battles.DidWinAttackAgainst((WorldMapCoordinates)attack.Target.Position));

			// The HUD's notification area shows the battle's notice (MarchBattleArrival): the enemy, then the result.
			ElroRia.Millenium.Notifications.Widgets.BattleNotificationWidget notice = null;
			GameStart.RunUntil(() => (notice = GameStart.Shown<ElroRia.Millenium.Notifications.Widgets.BattleNotificationWidget>()) != null && notice.gameObject.activeInHierarchy);
			Func<string, TMPro.TextMeshProUGUI> text = name => notice.transform.Find(name).GetComponent<TMPro.TextMeshProUGUI>();
			Assert.Equal("You attacked a base", text("Header").text);
			Assert.Equal(defender.Name, text("Body").text);
			GameStart.RunUntil(() => text("Result").gameObject.activeSelf);
			Assert.Equal("COMPLETE VICTORY", text("Result").text);
		}

		[Fact]
		public void AMercenaryBaseBesideTheSpaceportIsAttackedByItsInfoBoxsAttackButtonAndBeatenByMoreUnitsThanItsDefenders()
		{
			// The map around the base: a mercenary base stands beside the nearest spaceport.
			WorldMapObject mercenary = MercenaryBaseNearby();
			Assert.Equal(WorldMapObjectType.MercenaryBase, _worldMap.GetObjectType(mercenary));
			HoldTroops(mercenary.MercenaryBaseData.Level * _server.World.DefendersPerMercenaryLevel + 1);

			// An attack takes a PvE licence: a new player holds 5 (stat 18) of 5 (25), two more an hour (35).
			// The tapped base's info box shows the licences; its attack button opens the set-up, whose buttons send the troops as a mercenary base march.
			MercenaryBaseInfoBox box = Tap<MercenaryBaseInfoBox>(mercenary);
			GameStart.RunUntil(() => box.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == "5/5"));
			// Its loot row lists what its config's (mercenary base 1) loot box may give: box 501 at power 100, as a level 1 vein's.
			MercenaryBaseLoot loot = null;
			GameStart.RunUntil(() => (loot = box.GetComponentInChildren<MercenaryBaseLoot>()) != null && loot.IsInitialized);
			Assert.Equal(new[] { 3001, 3002 }, loot.GetComponentsInChildren<ElroRia.Millenium.Consumables.Widgets.ConsumableIconEntry>().Select(icon => icon.Model.ItemId).OrderBy(id => id));
			Press(box, "Attack");
			QueueAndDeploy();
			March sent = Assert.Single(Systems.Get<MarchSystem>().GetPlayerMarches());
			Assert.Equal(MarchType.MarchMercenaryBase, sent.MarchData.Type);
			Assert.Equal(mercenary.Id, sent.TargetWorldMapObjectId);
			// The attack took a licence; with none left another (of a unit held) is refused.
			Assert.Equal(4, _player.StatValue(18));
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().GetStatValueById(18) < 5);
			_player.Stats[18] = 0;
			_player.Units[101] = 1;
			MarchSetupModel again = new MarchSetupModel { MarchType = MarchType.MarchMercenaryBase, OwningBasePosition = _worldMap.GetOwningBasePosition(), Target = mercenary };
			again.Units[101] = 1;
			Assert.Equal(Statuses.Rejected, Send(new SendMilitaryMarchToAttackBaseCommand(again)).State);

			_now = _now.AddSeconds(sent.DurationData.SecondsDuration);
			BattleTracker battles = Systems.Get<MarchSystem>().BattleTracker;
			GameStart.RunUntil(() => battles.DidWinAttackAgainst((WorldMapCoordinates)mercenary.Position));
			// The beaten base has left the server's map, and the client's, told by the map's update notice.
			Assert.False(_server.World.MapObjects.ContainsKey(mercenary.Id));
			GameStart.RunUntil(() => _worldMap.GetObjectById(mercenary.Id) == null);

			// The HUD's battle notice names the mercenary base.
			ElroRia.Millenium.Notifications.Widgets.BattleNotificationWidget notice = null;
			GameStart.RunUntil(() => (notice = GameStart.Shown<ElroRia.Millenium.Notifications.Widgets.BattleNotificationWidget>()) != null && notice.gameObject.activeInHierarchy);
			Func<string, TMPro.TextMeshProUGUI> text = name => notice.transform.Find(name).GetComponent<TMPro.TextMeshProUGUI>();
			Assert.Equal("You attacked a mercenary base", text("Header").text);
			Assert.Equal("Mercenary base", text("Body").text);
			// The attacker gets the battle's report, as for a base.
			ElroRia.Millenium.Mail.MailSystem mails = Systems.Get<ElroRia.Millenium.Mail.MailSystem>();
			GameStart.RunUntil(() => mails.GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 1);
			Assert.Equal("Battle against Mercenary base", mails.GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report)[0].HeaderLine0Text);
			// Half an hour later the stats query tells of the licence produced.
			_now = _now.AddMinutes(30);
			Send(new ElroRia.Millenium.Network.Commands.UpdatePlayerStatsCommand());
			Assert.Equal(1, Math.Truncate(Systems.Get<MillenniumStatsSystem>().GetStatValueById(18)));
		}

		[Fact]
		public void AMercenaryBasesGetLicencesButtonOpensTheLicencesPackScreen_WhoseLicenceBoughtAndUsedBringsTheAttackBack()
		{
			WorldMapObject mercenary = MercenaryBaseNearby();
			// The licences spent, as the stats query tells the client.
			_player.Stats[18] = 0;
			Send(new ElroRia.Millenium.Network.Commands.UpdatePlayerStatsCommand());
			MercenaryBaseInfoBox box = Tap<MercenaryBaseInfoBox>(mercenary);
			GameStart.RunUntil(() => box.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == "0/5"));
			Press(box, "Get licences");
			// The pack screen is titled with the licences' name and lists the licence item, bought and used at once.
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.ConsumableUseProgressionBar>() != null && GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry>() != null);
			Assert.Contains(GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.ConsumableUseProgressionBar>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Licences");
			UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry>().Single(e => e.Model.ConsumableId == 3018).transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons.ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.ConsumableUsePackScreen>() == null);
			Assert.Equal(1, _player.StatValue(18));
			Assert.Equal(80, _player.StatValue(1));
			// The base's box counts the licence and offers the attack again.
			box = Tap<MercenaryBaseInfoBox>(mercenary);
			GameStart.RunUntil(() => box.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == "1/5"));
			Press(box, "Attack");
			Opened<MarchSetupScreen>();
		}

		[Fact]
		public void AMercenaryBasesBattleReportCountsTheDefendersTheBattleBeatAndListsTheLootTheMarchBringsHome()
		{
			WorldMapObject mercenary = MercenaryBaseNearby();
			long defenders = mercenary.MercenaryBaseData.Level * _server.World.DefendersPerMercenaryLevel;
			MarchSetupModel attack = new MarchSetupModel { MarchType = MarchType.MarchMercenaryBase, OwningBasePosition = _worldMap.GetOwningBasePosition(), Target = mercenary };
			attack.Units[1] = defenders + 3;
			SendMarch(attack);
			_now = _now.AddSeconds(Systems.Get<MarchSystem>().GetPlayerMarches()[0].DurationData.SecondsDuration);

			// The report, opened from the mails screen: its battle results count the mercenary base's defenders, all killed.
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Mail.MailSystem>().GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 1);
			OpenTheReport();
			ElroRia.Millenium.Mail.Widgets.MailBattleResultsUnitsWidget units = null;
			GameStart.RunUntil(() => (units = GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailBattleResultsWidget>()?.transform.Find("NonActivePlayerTotal")?.GetComponentInChildren<ElroRia.Millenium.Mail.Widgets.MailBattleResultsUnitsWidget>()) != null);
			Assert.Equal(defenders.ToString(), units.transform.Find("Killed").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			// Its items list the base's loot: a draw of its loot box (501, as its info box lists it: 3001 or 3002), which the march home brings to the inventory.
			OneTimeRewardEntry loot = null;
			GameStart.RunUntil(() => (loot = GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailDetailsReportWidget>()?.GetComponentInChildren<OneTimeRewardEntry>()) != null);
			Assert.Contains(loot.Model.WodId, new[] { 3001, 3002 });
			Assert.Contains(GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailDetailsReportWidget>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Loot");
			long held = _player.ConsumableCount(loot.Model.WodId);
			_now = _now.AddSeconds(Systems.Get<MarchSystem>().GetPlayerMarches()[0].DurationData.SecondsDuration);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(loot.Model.WodId) == held + (long)loot.Model.Amount);
		}

		[Fact]
		public void TheBattleNoticeCountsDownToTheShareOfMightTheNoticeCarries()
		{
			// 7 attackers a 5 defenders keep 2 of 7: the notice carries 28 (percent, whole).
			WorldMapObject mercenary = MercenaryBaseNearby();
			MarchSetupModel attack = new MarchSetupModel { MarchType = MarchType.MarchMercenaryBase, OwningBasePosition = _worldMap.GetOwningBasePosition(), Target = mercenary };
			attack.Units[1] = mercenary.MercenaryBaseData.Level * _server.World.DefendersPerMercenaryLevel * 7 / 5;
			SendMarch(attack);
			_now = _now.AddSeconds(Systems.Get<MarchSystem>().GetPlayerMarches()[0].DurationData.SecondsDuration);

			// Once counted down, the notice shows the result and the share left.
			ElroRia.Millenium.Notifications.Widgets.BattleNotificationWidget notice = null;
			GameStart.RunUntil(() => (notice = GameStart.Shown<ElroRia.Millenium.Notifications.Widgets.BattleNotificationWidget>()) != null && notice.gameObject.activeInHierarchy);
			Func<string, TMPro.TextMeshProUGUI> text = name => notice.transform.Find(name).GetComponent<TMPro.TextMeshProUGUI>();
			GameStart.RunUntil(() => text("Result").gameObject.activeSelf);
			Assert.Equal("28%", text("PlayerPercentage").text);
		}

		[Fact]
		public void TheBattleNoticesMailButtonOpensTheBattlesReport()
		{
			WorldMapObject mercenary = MercenaryBaseNearby();
			MarchSetupModel attack = new MarchSetupModel { MarchType = MarchType.MarchMercenaryBase, OwningBasePosition = _worldMap.GetOwningBasePosition(), Target = mercenary };
			attack.Units[1] = mercenary.MercenaryBaseData.Level * _server.World.DefendersPerMercenaryLevel + 1;
			SendMarch(attack);
			_now = _now.AddSeconds(Systems.Get<MarchSystem>().GetPlayerMarches()[0].DurationData.SecondsDuration);

			// The notice's mail button opens the report the notice names (its MailId), in the mail details screen.
			ElroRia.Millenium.Notifications.Widgets.BattleNotificationWidget notice = null;
			GameStart.RunUntil(() => (notice = GameStart.Shown<ElroRia.Millenium.Notifications.Widgets.BattleNotificationWidget>()) != null && notice.gameObject.activeInHierarchy);
			notice.transform.Find("Mail").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			ElroRia.Millenium.Mail.Widgets.MailDetailsScreen details = Opened<ElroRia.Millenium.Mail.Widgets.MailDetailsScreen>();
			GameStart.RunUntil(() => details.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == "Battle against Mercenary base"));
		}

		[Fact]
		public void AMarchHomeFromItsBattleBringsTheMightOfItsUnitsBackToTheHud()
		{
			// Twice as many riflemen (might 3) as the mercenary base's defenders keep half of them.
			WorldMapObject mercenary = MercenaryBaseNearby();
			long defenders = mercenary.MercenaryBaseData.Level * _server.World.DefendersPerMercenaryLevel;
			HoldTroops(defenders * 2);
			MarchSetupModel attack = new MarchSetupModel { MarchType = MarchType.MarchMercenaryBase, OwningBasePosition = _worldMap.GetOwningBasePosition(), Target = mercenary };
			attack.Units[101] = defenders * 2;
			SendMarch(attack);
			MarchSystem marches = Systems.Get<MarchSystem>();
			March sent = marches.GetPlayerMarches()[0];
			TMPro.TextMeshProUGUI might = GameStart.Shown<ElroRia.Millenium.Hud.Widgets.HudHeader.HudHeader>().transform.Find("Might/TopHudStatButton/Amount").GetComponent<TMPro.TextMeshProUGUI>();
			// Half way, a speed-up item hastens it for the rest of its way.
			_player.AddConsumables(4402, 1);
			_now = _now.AddSeconds(sent.DurationData.SecondsDuration / 2);
			Assert.Equal(Statuses.Resolved, Send(new SpeedUpMarchCommand(_player.BaseId, sent.MarchData.Id, 4402, false)).State);
			_now = _now.AddSeconds(marches.GetMarch(sent.MarchData.Id).DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.BattleTracker.DidWinAttackAgainst((WorldMapCoordinates)mercenary.Position) && might.text == "0");
			// It turns home to its base, not to where it was sped up.
			GameStart.RunUntil(() => marches.IsMarchReturning(marches.GetMarch(sent.MarchData.Id)));
			TileFloatPosition end = marches.GetMarch(sent.MarchData.Id).MovementData.Segment.Last().Target;
			Assert.Equal((_worldMap.PlayerBasePosition.X, _worldMap.PlayerBasePosition.Y), ((int)end.X, (int)end.Y));

			// Home, the survivors count in the HUD's might again.
			_now = _now.AddSeconds(sent.DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 0 && Systems.Get<UnitsSystem>().GetOwnedCount(101) == defenders);
			GameStart.RunUntil(() => might.text == (defenders * 3).ToString());
		}

		[Fact]
		public void AMarchSentTakesTheMightOfItsUnitsFromTheHud()
		{
			// Of 4 riflemen (might 3) held, 3 go to the mercenary base: the HUD counts the one at home.
			WorldMapObject mercenary = MercenaryBaseNearby();
			HoldTroops(4);
			TMPro.TextMeshProUGUI might = GameStart.Shown<ElroRia.Millenium.Hud.Widgets.HudHeader.HudHeader>().transform.Find("Might/TopHudStatButton/Amount").GetComponent<TMPro.TextMeshProUGUI>();
			GameStart.RunUntil(() => might.text == "12");
			MarchSetupModel attack = new MarchSetupModel { MarchType = MarchType.MarchMercenaryBase, OwningBasePosition = _worldMap.GetOwningBasePosition(), Target = mercenary };
			attack.Units[101] = 3;
			SendMarch(attack);
			GameStart.RunUntil(() => might.text == "3");
		}

		[Fact]
		public void TheWinnersOfABattleKeepTheShareOfTheirUnitsTheLosersDidNotMatch()
		{
			// 6 attackers against 2 defenders keep two thirds of them: 4.
			PlayerState defender = _server.World.Register("device-2", null, "secret", "en", "US");
			defender.Units[1] = 2;
			MarchSetupModel attack = Gathering(0, 6);
			attack.MarchType = MarchType.Attack;
			attack.Target = _server.World.BaseOf(defender);
			SendMarch(attack);
			MarchSystem marches = Systems.Get<MarchSystem>();
			long sent = marches.GetPlayerMarches()[0].MarchData.Id;
			_now = _now.AddSeconds(marches.GetMarch(sent).DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.BattleTracker.DidWinAttackAgainst(defender.Id) && marches.IsMarchReturning(marches.GetMarch(sent)));
			Assert.Equal(4, marches.MarchHelper.GetMarchUnitCount(marches.GetMarch(sent)));
		}

		[Fact]
		public void AMarchDefendsAnAllysBaseAndTheDefendersOfABaseCountInItsBattle()
		{
			MarchSystem marches = Systems.Get<MarchSystem>();
			PlayerState ally = _server.World.Register("device-2", null, "secret", "en", "US");
			_server.World.AddMember(JoinOwnAlliance(), ally, World.LowestRank);
			HoldTroops(8);
			WorldMapObject allyBase = _server.World.BaseOf(ally);
			// The tapped ally base's info box, naming the alliance: its reinforce button; the dialog's, once the base's room for defenders is known; the set-up's.
			AllyPlayerBaseInfoBox allyBox = Tap<AllyPlayerBaseInfoBox>(allyBase);
			GameStart.RunUntil(() => allyBox.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text.Contains("[GRD] Guard")));
			Press(allyBox, "Reinforce");
			ReinforceDialog dialog = Opened<ReinforceDialog>();
			GameStart.RunUntil(() => dialog.GetComponentInChildren<DialogActionBar>().AffirmativeButton.Visible);
			Press(dialog);
			QueueAndDeploy();
			March defending = Assert.Single(marches.GetPlayerMarches());
			Assert.Equal(MarchType.RallyDefMove, defending.MarchData.Type);
			// No more defenders than the base takes.
			MarchSetupModel defend = Gathering(0);
			defend.Units[1] = _server.World.DefendersPerBase;
			defend.Target = allyBase;
			Assert.Equal(Statuses.Rejected, Send(new SendDefendBaseMarchCommand(defend)).State);
			_now = _now.AddSeconds(defending.DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetMarch(defending.MarchData.Id).Status == MarchStatus.Stationed);
			// The stationed march's box tells of the base it stands on.
			EventsManager.SendEvent(new MarchClickedEvent().Set(defending.MarchData.Id));
			Assert.Equal("A player base", ShownInfoBox<StationedMarchInfoBox>().transform.Find("InfoText").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			// A raider's 4 attack the ally's base, held by the march's 8 alone: the march's player is told, loses 4 of them,
			// and gets the battle's report, whose results count its units on its side, the defender's.
			PlayerState raider = _server.World.Register("device-5", null, "secret", "en", "US");
			World.ServerMarch raid = _server.World.SendMarch(raider, MarchType.Attack, allyBase.Position, allyBase.Id, new List<Quantity> { new Quantity { WodId = 1, Amount = 4 } });
			_now = _now.AddSeconds(raid.Seconds);
			GameStart.RunUntil(() => marches.BattleTracker.DidWinAttackAgainst(raider.Id) && marches.MarchHelper.GetMarchUnitCount(marches.GetMarch(defending.MarchData.Id)) == 4);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Mail.MailSystem>().GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 1);
			OpenTheReport();
			ElroRia.Millenium.Mail.Widgets.MailBattleResultsUnitsWidget ours = null;
			GameStart.RunUntil(() => (ours = GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailBattleResultsWidget>()?.transform.Find("ActivePlayerTotal")?.GetComponentInChildren<ElroRia.Millenium.Mail.Widgets.MailBattleResultsUnitsWidget>()) != null);
			Assert.Equal(new[] { "4", "4" }, new[] { "Killed", "Survived" }.Select(n => ours.transform.Find(n).GetComponentInChildren<TMPro.TextMeshProUGUI>().text));
			// Its details credit the defenders' kills to the entries whose units fought: the ally's none, the march's player's 4.
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailBattleResultsWidget>().transform.Find("Details").GetComponentInChildren<DefaultButtonWidget>());
			ElroRia.Millenium.Mail.Widgets.MailBattleDetailsListEntry[] sides = null;
			GameStart.RunUntil(() => (sides = UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Mail.Widgets.MailBattleDetailsListEntry>().Where(side => side.IsInitialized).ToArray()).Length >= 2);
			Assert.Equal(new[] { ally.Name + " 0", _player.Name + " 4" }, sides.Take(2).Select(side => string.Join(" ", new[] { "Name", "Kills" }.Select(n => side.transform.Find(n).GetComponentInChildren<TMPro.TextMeshProUGUI>().text))));

			// An enemy's base, defended by its ally's 8 units besides its own 3: the 10 attackers lose.
			PlayerState enemy = _server.World.Register("device-3", null, "secret", "en", "US");
			PlayerState enemyAlly = _server.World.Register("device-4", null, "secret", "en", "US");
			enemy.Units[1] = 3;
			enemy.AllianceId = enemyAlly.AllianceId = 88;
			WorldMapObject enemyBase = _server.World.BaseOf(enemy);
			World.ServerMarch guard = _server.World.SendMarch(enemyAlly, MarchType.RallyDefMove, enemyBase.Position, enemyBase.Id, new List<Quantity> { new Quantity { WodId = 1, Amount = 8 } });
			_now = _now.AddSeconds(guard.Seconds);
			MarchSetupModel attack = Gathering(0);
			attack.MarchType = MarchType.Attack;
			attack.Target = enemyBase;
			SendMarch(attack);
			_now = _now.AddSeconds(marches.GetPlayerMarches().Find(m => m.MarchData.Type == MarchType.Attack).DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.BattleTracker.DidAttack(enemy.Id));
			Assert.False(marches.BattleTracker.DidWinAttackAgainst(enemy.Id));

			// Only an ally's base is defended.
			defend.Target = enemyBase;
			Assert.Equal(Statuses.Rejected, Send(new SendDefendBaseMarchCommand(defend)).State);
		}

		[Fact]
		public void AnEnemyMarchIsInterceptedOnItsWayAndTurnedBack()
		{
			MarchSystem marches = Systems.Get<MarchSystem>();
			PlayerState enemy = _server.World.Register("device-2", null, "secret", "en", "US");
			PlayerState victim = _server.World.Register("device-3", null, "secret", "en", "US");
			WorldMapObject far = _server.World.BaseOf(victim);
			far.Position = new WorldMapPosition { RegionId = _player.RegionId, TilePosition = new TilePosition { X = _worldMap.PlayerBasePosition.X + 300, Y = _worldMap.PlayerBasePosition.Y } };
			World.ServerMarch raid = _server.World.SendMarch(enemy, MarchType.Attack, far.Position, far.Id, new List<Quantity> { new Quantity { WodId = 1, Amount = 5 } });

			HoldTroops(10);

			// The raid on the map around the enemy's base, tapped: its info box's intercept button opens the set-up, whose buttons send the troops.
			// The camera sees the map around them (its event): the raid's vehicle drives there; its box's time bar shows the time left of its way.
			Vector3 seen = _worldMap.GetGlobalPosition(_worldMap.PlayerBasePosition);
			EventsManager.SendEvent(new WorldMapVisibleRegionUpdatedEvent { VisibleRegionGlobal = new Rect(seen.x - 100000, seen.z - 100000, 200000, 200000) });
			_worldMap.WorldmapObjectsRequest((WorldMapCoordinates)_server.World.BaseOf(enemy).Position);
			GameStart.RunUntil(() => marches.GetMarch(raid.March.MarchData.Id) != null);
			IMarchDisplayTracker displays = marches.MarchDisplayManager.MarchDisplayTracker;
			GameStart.RunUntil(() => displays.GetTrackable<MarchDisplayVehicleMove>(raid.March.MarchData.Id)?.VehicleComponent != null);
			EventsManager.SendEvent(new MarchClickedEvent().Set(raid.March.MarchData.Id));
			MarchInfoBox raidBox = ShownInfoBox<MarchInfoBox>();
			TimeMultiTextProgressBar bar = raidBox.GetComponentInChildren<TimeMultiTextProgressBar>();
			Assert.True(bar.Visible);
			GameStart.RunUntil(() => !string.IsNullOrEmpty(bar.GetComponentInChildren<TMPro.TextMeshProUGUI>()?.text));
			Assert.InRange(TimeSpan.Parse(bar.GetComponentInChildren<TMPro.TextMeshProUGUI>().text).TotalSeconds, raid.Seconds - 10, raid.Seconds);
			Press(raidBox, "Intercept");
			QueueAndDeploy();
			March sent = Assert.Single(marches.GetPlayerMarches());
			Assert.Equal(MarchType.KickDefOutsideBase, sent.MarchData.Type);
			GameStart.RunUntil(() => displays.GetTrackable<MarchDisplayVehicleMove>(sent.MarchData.Id)?.VehicleComponent != null);
			// An attacking march's vehicle aims its turrets at the march it meets.
			Assert.NotNull(displays.GetTrackable<MarchDisplayVehicleMove>(sent.MarchData.Id).VehicleMilitaryComponent);
			_now = _now.AddSeconds(sent.DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.BattleTracker.DidWinAttackAgainst(enemy.Id));
			Assert.True(World.Returning(raid));
			// Both sides get the battle's report.
			Assert.Equal(Com.Elroria.Millennium.Protobuf.Mail.ReportStatus.LST_LOST, Assert.Single(enemy.Reports).Header.Status);
			Assert.Single(_player.Reports);
			// Home again, the interceptor's march is removed and its vehicle with it.
			GameStart.RunUntil(() => marches.GetMarch(sent.MarchData.Id) is March back && marches.IsMarchReturning(back));
			_now = _now.AddSeconds(marches.GetMarch(sent.MarchData.Id).DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetMarch(sent.MarchData.Id) == null);
			Assert.Null(displays.GetTrackable<MarchDisplayVehicleMove>(sent.MarchData.Id)?.VehicleComponent);

			// The alliance's own marches are not intercepted.
			MarchSetupModel intercept = Gathering(0);
			intercept.MarchType = MarchType.KickDefOutsideBase;
			intercept.TargetMarchId = raid.March.MarchData.Id;
			enemy.AllianceId = _player.AllianceId = 77;
			Assert.Equal(Statuses.Rejected, Send(new SendInterceptionMarchCommand(intercept)).State);

			// Nor is a rally setting up in its leader's base: the client offers no interception of it.
			World.ServerMarch rally = _server.World.BeginRally(victim, _server.World.BaseOf(_player), new List<Quantity> { new Quantity { WodId = 1, Amount = 5 } });
			_worldMap.WorldmapObjectsRequest((WorldMapCoordinates)_server.World.BaseOf(victim).Position);
			GameStart.RunUntil(() => marches.GetMarch(rally.March.MarchData.Id) != null);
			Assert.False(marches.IsMarchTargetable(marches.GetMarch(rally.March.MarchData.Id)));
			intercept.TargetMarchId = rally.March.MarchData.Id;
			Assert.Equal(Statuses.Rejected, Send(new SendInterceptionMarchCommand(intercept)).State);
		}

		[Fact]
		public void AnInterceptionTakesTheTimeItsSetUpShowsToMeetTheMarchOnItsWay()
		{
			MarchSystem marches = Systems.Get<MarchSystem>();
			Func<int, WorldMapPosition> tile = dx => new WorldMapPosition { RegionId = _player.RegionId, TilePosition = new TilePosition { X = _worldMap.PlayerBasePosition.X + dx, Y = _worldMap.PlayerBasePosition.Y + 30 } };
			PlayerState enemy = _server.World.Register("device-2", null, "secret", "en", "US");
			PlayerState victim = _server.World.Register("device-3", null, "secret", "en", "US");
			_server.World.BaseOf(enemy).Position = tile(200);
			WorldMapObject far = _server.World.BaseOf(victim);
			far.Position = tile(-200);
			// A raid from afar, on its way past the player's base.
			World.ServerMarch raid = _server.World.SendMarch(enemy, MarchType.Attack, far.Position, far.Id, new List<Quantity> { new Quantity { WodId = 1, Amount = 5 } });
			HoldTroops(10);

			_worldMap.WorldmapObjectsRequest((WorldMapCoordinates)tile(200));
			GameStart.RunUntil(() => marches.GetMarch(raid.March.MarchData.Id) != null);
			EventsManager.SendEvent(new MarchClickedEvent().Set(raid.March.MarchData.Id));
			Press(ShownInfoBox<MarchInfoBox>(), "Intercept");
			MarchSetupScreen setup = Opened<MarchSetupScreen>();
			GameStart.RunUntil(() => marches.MarchSetupHelper.GetDeploymentData(1019) != null);
			Button(setup, "QueueMax").onClick.Invoke();
			UnityEngine.UI.Button deploy = Button(setup, "Deploy");
			string travel = deploy.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).Single(t => t.Contains(":"));
			deploy.onClick.Invoke();
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 1);
			// The interceptors take the time the deploy button showed (to the second).
			Assert.InRange(marches.GetPlayerMarches()[0].DurationData.SecondsDuration - TimeSpan.Parse(travel).TotalSeconds, 0, 1);
		}

		[Fact]
		public void AnEnemyMarchOccupyingATileIsAttackedByItsInfoBoxsAttackButtonAndSentHome()
		{
			MarchSystem marches = Systems.Get<MarchSystem>();
			PlayerState enemy = _server.World.Register("device-2", null, "secret", "en", "US");
			WorldMapPosition tile = new WorldMapPosition { RegionId = _player.RegionId, TilePosition = new TilePosition { X = _worldMap.PlayerBasePosition.X - 40, Y = _worldMap.PlayerBasePosition.Y } };
			// The enemy occupies the tile from its device.
			enemy.Units[101] = 5;
			using var device = GameStart.LogInOnAnotherDevice(_server, enemy);
			MarchSetupModel occupy = new MarchSetupModel { OwningBasePosition = new WorldMapObjectPosition { ObjectId = enemy.BaseId, Position = _server.World.BaseOf(enemy).Position }, TargetCoordinates = (WorldMapCoordinates)tile };
			occupy.Units[101] = 5;
			new SendOccupyTileMarchCommand(occupy).GetBinaryCommand().WriteTo(device.GetStream());
			World.ServerMarch occupying = null;
			GameStart.RunUntil(() => { lock (_server.WorldLock) return (occupying = _server.World.Marches.Values.FirstOrDefault(m => m.Owner == enemy)) != null; });
			_now = _now.AddSeconds(Math.Ceiling(occupying.Seconds));
			HoldTroops(10);

			// The march stands on its tile, tapped: its box names its owner and the tile; its attack button opens the set-up, whose buttons send the troops there.
			_worldMap.WorldmapObjectsRequest((WorldMapCoordinates)tile);
			GameStart.RunUntil(() => marches.GetMarch(occupying.March.MarchData.Id)?.Status == MarchStatus.Stationed);
			// Beside it the player occupies another tile: its march list entry shows no alert, as no march heads to its tile.
			Press(TapTile<FreeTileInfoBox>(new WorldMapCoordinates(_player.RegionId, _worldMap.PlayerBasePosition.X + 20, _worldMap.PlayerBasePosition.Y)), "Occupy");
			QueueAndDeploy();
			March own = Assert.Single(marches.GetPlayerMarches());
			_now = _now.AddSeconds(own.DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetMarch(own.MarchData.Id).Status == MarchStatus.Stationed);
			Assert.False(MarchListEntry().transform.Find("Alert").gameObject.activeSelf);
			// The enemy attacks it from its device with 4: the open list's entry shows the alert from then until the fight, which the player's 10 win.
			MarchManagerScreenEdgeWidget edge = GameStart.Shown<MarchManagerScreenEdgeWidget>();
			Func<bool?> alert = () => (edge.GetComponentInChildren<EntryList>()?.GetEntryWidget(0) as MarchManagerInfoBox)?.transform.Find("Alert").gameObject.activeSelf;
			enemy.Units[101] = 4;
			MarchSetupModel attack = new MarchSetupModel { OwningBasePosition = occupy.OwningBasePosition, TargetMarchId = own.MarchData.Id };
			attack.Units[101] = 4;
			new SendInterceptionMarchCommand(attack).GetBinaryCommand().WriteTo(device.GetStream());
			World.ServerMarch attacking = null;
			GameStart.RunUntil(() => { lock (_server.WorldLock) return (attacking = _server.World.Marches.Values.FirstOrDefault(m => m.March.MarchData.Type == MarchType.KickDefOutsideBase)) != null; });
			GameStart.RunUntil(() => alert() == true);
			_now = _now.AddSeconds(Math.Ceiling(attacking.Seconds));
			GameStart.RunUntil(() => World.Returning(attacking));
			GameStart.RunUntil(() => alert() == false);
			// The player's march stays on its tile with its survivors, as the region's next answer shows.
			Assert.False(World.Returning(_server.World.Marches[own.MarchData.Id]));
			_worldMap.WorldmapObjectsRequest(new WorldMapCoordinates(_player.RegionId, _worldMap.PlayerBasePosition.X + 20, _worldMap.PlayerBasePosition.Y));
			GameStart.RunUntil(() => marches.GetMarch(own.MarchData.Id).MarchData.PrivateData.Army.Units.Sum(u => u.Amount) == 6);
			HoldTroops(10);
			// Tapped past the tracker's 90-second clean-up: the march keeps its owner's record.
			for (int second = 0; second < 91; second++)
				Engine.RunFrame(1f);
			EventsManager.SendEvent(new MarchClickedEvent().Set(occupying.March.MarchData.Id));
			StationedMarchInfoBox box = ShownInfoBox<StationedMarchInfoBox>();
			Func<string, string> text = slot => box.transform.Find(slot).GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
			Assert.Equal(enemy.Name, text("OwnerText"));
			Assert.Equal("An occupied tile", text("InfoText"));
			Assert.Equal("Units", text("UnitsTitle"));
			Press(box, "Attack");
			QueueAndDeploy();
			March sent = marches.GetPlayerMarches().Single(m => m.MarchData.Id != own.MarchData.Id);
			Assert.Equal(MarchType.KickDefOutsideBase, sent.MarchData.Type);
			_now = _now.AddSeconds(sent.DurationData.SecondsDuration);
			// Beaten, it leaves the tile for home.
			GameStart.RunUntil(() => World.Returning(occupying));
			Assert.True(marches.BattleTracker.DidWinAttackAgainst(enemy.Id));

			ElroRia.Millenium.Notifications.Widgets.BattleNotificationWidget notice = null;
			GameStart.RunUntil(() => (notice = GameStart.Shown<ElroRia.Millenium.Notifications.Widgets.BattleNotificationWidget>()) != null && notice.gameObject.activeInHierarchy);
			Assert.Equal(enemy.Name, notice.transform.Find("Body").GetComponent<TMPro.TextMeshProUGUI>().text);
			// The enemy attacks the player's 6 with 6: the tie leaves the march none, and it leaves its tile for home.
			enemy.Units[101] = 6;
			attack.Units[101] = 6;
			new SendInterceptionMarchCommand(attack).GetBinaryCommand().WriteTo(device.GetStream());
			GameStart.RunUntil(() => { lock (_server.WorldLock) return (attacking = _server.World.Marches.Values.FirstOrDefault(m => m.Owner == enemy && m.March.MarchData.Type == MarchType.KickDefOutsideBase && !World.Returning(m))) != null; });
			_now = _now.AddSeconds(Math.Ceiling(attacking.Seconds));
			GameStart.RunUntil(() => marches.GetMarch(own.MarchData.Id) is March back && marches.IsMarchReturning(back));
		}

		[Fact]
		public void AnAllyJoinsARallyByItsScreensButtonAndTheRallySetsOutWithTheJoinedUnitsAfterItsSetUp()
		{
			PlayerState leader = _server.World.Register("device-2", null, "secret", "en", "US");
			PlayerState enemy = _server.World.Register("device-3", null, "secret", "en", "US");
			GameServer.AllianceState alliance = _server.World.CreateAlliance(leader, "Wardens", "WRD", "", 7001, 1);
			Send(new JoinAllianceCommand(alliance.Id));
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Alliance.AllianceSystem>().AllianceId == alliance.Id);
			_player.Buildings[2] = 300601;
			HoldTroops(8);
			long rally = _server.World.BeginRally(leader, _server.World.BaseOf(enemy), new List<Quantity> { new Quantity { WodId = 101, Amount = 5 } }).March.MarchData.Id;
			MarchSystem marches = Systems.Get<MarchSystem>();

			// The war room's rallies tab lists the alliance's rallies; an entry opens the rally screen: the leader's troops.
			EventsManager.SendEvent(new ElroRia.Millenium.Buildings.Events.OpenBuildingScreenEvent().Set(2, null));
			GameStart.Press(Opened<AllianceMarchEntry>().GetComponentInChildren<ExpandingButton>());
			RallyScreen screen = Opened<RallyScreen>();
			Assert.Contains(Assert.Single(screen.GetComponentsInChildren<RallyParticipantEntry>()).GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text.Contains(leader.Name));

			// Its join button: the march set-up, whose queue and deploy buttons send the troops held.
			Button(screen, "Action").onClick.Invoke();
			QueueAndDeploy();
			long joined = marches.GetPlayerMarches()[0].MarchData.Id;
			Assert.Equal(rally, marches.GetMarch(joined).TargetMarchId);
			// The tab lists the rally, not the march on its way to join it.
			Assert.Single(Opened<RallyTab>().GetComponentsInChildren<AllianceMarchEntry>());
			// A second march reinforces it (the rally's own reinforce command).
			MarchSetupModel reinforce = Gathering(0);
			reinforce.MarchType = MarchType.RallyJoinMove;
			reinforce.TargetMarchId = rally;
			SendMarch(reinforce);

			// Once there, the march is one of the rally's participants: the rally is then its one march (one slot).
			_now = _now.AddSeconds(60);
			EventsManager.SendEvent(new GetAllianceRalliesEvent().Set(alliance.Id));
			GameStart.RunUntil(() => marches.GetMarch(rally)?.RallyData.Marches.Exists(m => m.Id == joined) == true && marches.GetMarch(joined) == null);
			Assert.Equal(rally, Assert.Single(marches.GetPlayerMarches()).MarchData.Id);
			Assert.Equal(MarchStatus.SettingUp, marches.GetMarch(rally).Status);
			// No more than the rally's capacity joins it.
			reinforce.Units[1] = _server.World.RallyCapacity;
			Assert.Equal(Statuses.Rejected, Send(new SendReinforceMarchCommand(reinforce)).State);

			_now = _now.AddSeconds(_server.World.RallySetUpSeconds - 60);
			EventsManager.SendEvent(new GetAllianceRalliesEvent().Set(alliance.Id));
			GameStart.RunUntil(() => marches.GetMarch(rally).Status == MarchStatus.Outbound);
			Assert.Equal(23, marches.MarchHelper.GetMarchUnitCount(marches.GetMarch(rally)));
			// Each participant is told of its battle; back from it, each participant's units come home to their owner.
			_now = _now.AddHours(1);
			lock (_server.WorldLock) _server.World.AdvanceMarches();
			GameStart.RunUntil(() => marches.BattleTracker.DidAttack(enemy.Id) && Systems.Get<UnitsSystem>().GetOwnedCount(101) == 8);
			Assert.Equal(5, leader.Units[101]);
			// Each participant gets the battle's report, whose attackers count the rally's whole army.
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Mail.MailSystem>().GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 1);
			Assert.Equal(23, Assert.Single(leader.Reports).Details.BattleReports
				.Where(r => r.ParticipantType != Com.Elroria.Millennium.Protobuf.Military.ParticipantType.ParticipantType_3_Defender).Sum(r => r.UnitsStartedWith.Sum(u => u.Amount)));

			// A rally needs an alliance; only the own alliance's rallies are listed.
			_player.AllianceId = 0;
			MarchSetupModel ownRally = Gathering(0);
			ownRally.Target = _server.World.BaseOf(enemy);
			Assert.Equal(Statuses.Rejected, Send(new BeginRallyAttackBaseCommand(ownRally)).State);
			Assert.Equal(Statuses.Rejected, Send(new GetAllianceRalliesCommand(alliance.Id)).State);
		}

		[Fact]
		public void ScansFindVeinsAroundTheBaseADeepScanPaysAndAProbeRevealsOne()
		{
			ProspectingSystem prospecting = Systems.Get<ProspectingSystem>();
			// The radar, built in a free slot and finished by its task's free skip, shows the HUD's prospecting button.
			EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Buildings.Events.ConstructBuildingEvent().Set(2, 300901));
			ITask radar = null;
			GameStart.RunUntil(() => (radar = Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING")) != null);
			EventsManager.SendEvent(new ElroRia.Millenium.Tasks.Events.TimeSkipTaskEvent().Set(radar));
			_player.Stats[1] = 60;
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			// The login's scan info query has brought the scan's costs: the scan can be asked from the HUD at once.
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().GetStatValueById(1) == 60 && prospecting.CanProspect && prospecting.CanScan);
			// Opening the radar shows its scan tab, whose scan info query brings the scan's costs.
			EventsManager.SendEvent(new ElroRia.Millenium.Buildings.Events.OpenBuildingScreenEvent().Set(2));
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.WorldMap.Prospecting.BuildingRadarScanTab>() != null && prospecting.CanScan);
			ElroRia.Millenium.Scripts.Hud.Widgets.HudProspecting.HudProspectingAccess access = null;
			GameStart.RunUntil(() => (access = GameStart.Shown<ElroRia.Millenium.Scripts.Hud.Widgets.HudProspecting.HudProspectingAccess>()) != null);
			BasicToggleButtonWidget toProspecting = null;
			GameStart.RunUntil(() => (toProspecting = access.GetComponentInChildren<BasicToggleButtonWidget>()) != null);
			// It leads into prospecting, which shows the panel and the prospecting widget.
			GameStart.Press(toProspecting);
			ProspectingPanelWidget panel = null;
			GameStart.RunUntil(() => (panel = GameStart.Shown<ProspectingPanelWidget>()) != null);
			Assert.Equal(GameStateEnum.PROSPECTING, Systems.Get<IGameStateTrackingSystem>().GetCurrentGameState());
			ElroRia.Millenium.WorldMap.Widgets.ProspectingWidget widget = null;
			GameStart.RunUntil(() => (widget = GameStart.Shown<ElroRia.Millenium.WorldMap.Widgets.ProspectingWidget>()) != null);
			DefaultButtonWidget scan = panel.GetComponentsInChildren<DefaultButtonWidget>().First(b => b.transform.parent.name == "DeepScan");

			// The free scan is due: the panel's scan button costs nothing and finds three veins and a treasure, which the
			// widget's list, opened by its toggle, holds.
			Assert.True(scan.Interactable);
			GameStart.Press(scan);
			GameStart.RunUntil(() => prospecting.RevealedObjects.Count == 4);
			Assert.Equal(60, _player.StatValue(1));
			Assert.Equal("4", widget.GetComponentInChildren<BasicToggleButtonWidget>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			GameStart.Press(widget.GetComponentInChildren<BasicToggleButtonWidget>());
			GameStart.RunUntil(() => widget.GetComponentsInChildren<ListEntry<ProspectingItemEntryModel>>().Length == 4);
			Assert.Equal(prospecting.RevealedObjects.Values.Select(o => o.Id).OrderBy(id => id),
				widget.GetComponentsInChildren<ListEntry<ProspectingItemEntryModel>>().Select(e => e.Model.Id).OrderBy(id => id));

			// Before the free scan is due again the button pays hard currency for new finds. A second before the veins renew
			// its answer tells the client so, and the widget shows the rescan.
			_now = _server.World.NextVeinRenewal().AddSeconds(-1);
			GameStart.Press(scan);
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().GetStatValueById(1) == 10);
			Assert.Equal(4, prospecting.RevealedObjects.Count);
			Assert.Equal(8, _player.ScannedVeins.Count);
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.WorldMap.Widgets.ProspectingRescanWidget>() != null);
			// Once the client learns the veins renewed (the panel's scan query when the free scan's countdown ends, else the
			// end of the rescan's padding) the widget itself asks for the free scan, due again: new finds.
			long lastFound = _player.ScannedVeins.Max();
			_now = _now.AddSeconds(2);
			GameStart.RunUntil(() => _player.ScannedVeins.Count == 12, 15);
			GameStart.RunUntil(() => prospecting.RevealedObjects.Count == 4 && prospecting.RevealedObjects.Values.All(o => o.Id > lastFound));

			// Back on the world map (the HUD's prospecting button again) the panel and the widget are gone.
			GameStart.Press(toProspecting);
			GameStart.RunUntil(() => !panel.IsInitialized && !widget.IsInitialized);

			_player.Stats[40] = 1;
			prospecting.SetSelectedProbe(40);
			var found = prospecting.RevealedObjects.Values.First(o => o.WorldMapObject.UnrevealedVeinData != null);
			EventsManager.SendEvent(new RevealScannedObjectEvent().Set(found.WorldMapCoords));
			// A revealed vein leaves the list of finds for the map.
			GameStart.RunUntil(() => !prospecting.RevealedObjects.ContainsKey(found.WorldMapCoords.DisplayString));
			Assert.NotNull(_server.World.MapObjects[found.Id].RevealedVeinData);
			Assert.Equal(0, _player.StatValue(40));

			// Prospecting again, the widget's list shows the revealed vein (on the map around the base, as the world map's
			// view loads it); its entry's locate button closes the list and opens the vein's info box.
			_worldMap.WorldmapObjectsRequest(found.WorldMapCoords);
			GameStart.RunUntil(() => _worldMap.GetObjectById(found.Id) != null);
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PROSPECTING));
			GameStart.RunUntil(() => (widget = GameStart.Shown<ElroRia.Millenium.WorldMap.Widgets.ProspectingWidget>()) != null);
			GameStart.Press(widget.GetComponentInChildren<BasicToggleButtonWidget>());
			ProspectingVeinEntry vein = null;
			GameStart.RunUntil(() => (vein = widget.GetComponentInChildren<ProspectingVeinEntry>()) != null && vein.IsInitialized);
			Assert.Equal(found.Id, vein.Model.Id);
			GameStart.Press(vein.GetComponentsInChildren<DefaultButtonWidget>().First(b => b.transform.parent.name == "Locate"));
			Assert.Equal(found.Id, ShownInfoBox<RevealedVeinInfoBox>().Model.WorldMapObject.Id);
			// Its time bar tells the vein's time remaining.
			Assert.Matches(@"^00:59:\d\d$", ShownInfoBox<RevealedVeinInfoBox>().transform.Find("Progress").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			Assert.False(widget.GetComponentInChildren<BasicToggleButtonWidget>().CurrentValue);

			// Its occupy button opens the march set-up, whose buttons send a gathering march to the vein.
			HoldTroops(8);
			GameStart.Press(widget.GetComponentInChildren<BasicToggleButtonWidget>());
			GameStart.RunUntil(() => (vein = widget.GetComponentInChildren<ProspectingVeinEntry>()) != null && vein.IsInitialized);
			GameStart.Press(vein.GetComponentsInChildren<DefaultButtonWidget>().First(b => b.transform.parent.name == "Occupy"));
			QueueAndDeploy();
			March sent = Assert.Single(Systems.Get<MarchSystem>().GetPlayerMarches());
			Assert.Equal(MarchType.GatherResources, sent.MarchData.Type);
			Assert.Equal(found.Id, sent.TargetWorldMapObjectId);
		}

		[Fact]
		public void ATreasureRevealedWhileProspectingGivesItsItemsWhichThePanelsTreasureButtonLists()
		{
			ProspectingSystem prospecting = Systems.Get<ProspectingSystem>();
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PROSPECTING));
			ProspectingPanelWidget panel = null;
			GameStart.RunUntil(() => (panel = GameStart.Shown<ProspectingPanelWidget>()) != null);
			// Scanned while prospecting, the finds get their markers (whose unshipped prefabs never load).
			EventsManager.SendEvent(new ScanVeinsEvent());
			GameStart.RunUntil(() => prospecting.RevealedObjects.Values.Any(o => o.WorldMapObject.UnrevealedTreasureData != null));
			var treasure = prospecting.RevealedObjects.Values.First(o => o.WorldMapObject.UnrevealedTreasureData != null);
			List<Quantity> contents = _server.World.TreasureContents[treasure.WorldMapObject.Id];
			// The prospecting widget's list holds the treasure's entry until it is revealed.
			ElroRia.Millenium.WorldMap.Widgets.ProspectingWidget widget = null;
			GameStart.RunUntil(() => (widget = GameStart.Shown<ElroRia.Millenium.WorldMap.Widgets.ProspectingWidget>()) != null);
			GameStart.Press(widget.GetComponentInChildren<BasicToggleButtonWidget>());
			Func<bool> listed = () => widget.GetComponentsInChildren<ProspectingTreasureEntry>().Any(e => e.IsInitialized && e.Model.Id == treasure.Id);
			GameStart.RunUntil(listed);
			_player.Stats[40] = 1;
			prospecting.SetSelectedProbe(40);
			EventsManager.SendEvent(new RevealScannedObjectEvent().Set(treasure.WorldMapCoords));
			GameStart.RunUntil(() => prospecting.ProspectingScanGridObjectManager.FoundTreasures.Count == 1 && !listed());
			// The treasure is collected: its items are the player's and it leaves the map.
			Assert.All(contents, item => Assert.True(_player.ConsumableCount(item.WodId) >= item.Amount));
			Assert.False(_server.World.MapObjects.ContainsKey(treasure.WorldMapObject.Id));

			GameStart.Press(panel.GetComponentsInChildren<ExpandingButton>(true).First(b => b.transform.parent.name == "TreasureArea"));
			ElroRia.Millenium.WorldMap.Widgets.InsufficientProbeDialog.TreasuresDialog dialog = null;
			GameStart.RunUntil(() => (dialog = GameStart.Shown<ElroRia.Millenium.WorldMap.Widgets.InsufficientProbeDialog.TreasuresDialog>()) != null);
			GameStart.RunUntil(() => dialog.GetComponentsInChildren<OneTimeRewardEntry>().Length == contents.Count);
			Assert.Equal(contents.Select(item => (item.WodId, (double)item.Amount)),
				dialog.GetComponentsInChildren<OneTimeRewardEntry>().Select(entry => (entry.Model.WodId, entry.Model.Amount)));
			// Each entry reads its item's name (not blank, not a raw key), under the dialog's title.
			Assert.All(dialog.GetComponentsInChildren<OneTimeRewardEntry>(), entry => Assert.Matches("^[^_]+$", entry.transform.Find("Description").GetComponentInChildren<TMPro.TextMeshProUGUI>().text));
			Assert.Contains(dialog.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Treasures found");
		}

		/// <summary>Of 8 units held, a march occupies the free tile beside the base and is stationed there.</summary>
		private March StationAMarchBesideTheBase()
		{
			MarchSystem marches = Systems.Get<MarchSystem>();
			HoldTroops(8);
			Press(TapTile<FreeTileInfoBox>(new WorldMapCoordinates(_player.RegionId, _worldMap.PlayerBasePosition.X + 2, _worldMap.PlayerBasePosition.Y + 2)), "Occupy");
			QueueAndDeploy();
			March sent = Assert.Single(marches.GetPlayerMarches());
			_now = _now.AddSeconds(sent.DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetMarch(sent.MarchData.Id).Status == MarchStatus.Stationed);
			return sent;
		}

		[Fact]
		public void AScanWithAMarchStationedOnTheMapListsItsFinds()
		{
			// A march occupies a free tile beside the base and is stationed there, in the HUD's march list.
			StationAMarchBesideTheBase();
			MarchListEntry();

			// Prospecting, the panel's free scan finds three veins and a treasure, which the prospecting widget counts.
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PROSPECTING));
			ProspectingPanelWidget panel = null;
			GameStart.RunUntil(() => (panel = GameStart.Shown<ProspectingPanelWidget>()) != null);
			GameStart.Press(panel.GetComponentsInChildren<DefaultButtonWidget>().First(b => b.transform.parent.name == "DeepScan"));
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.WorldMap.Widgets.ProspectingWidget>()?.GetComponentInChildren<BasicToggleButtonWidget>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text == "4");
		}

		[Fact]
		public void TheInformationButtonOfAStationedMarchsInfoBoxOpensItsInformationDialog()
		{
			March sent = StationAMarchBesideTheBase();

			// The march tapped on its tile: its box's "i" button.
			EventsManager.SendEvent(new MarchClickedEvent().Set(sent.MarchData.Id));
			GameStart.Press(ShownInfoBox<StationedMarchInfoBox>().GetComponentInChildren<InformationButton>().GetComponentInChildren<DefaultButtonWidget>());
			string[] shown = Opened<InformationDialog>().GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToArray();
			Assert.Contains("March", shown);
			Assert.Contains("Your troops on their way: recall them or speed them up.", shown);
		}

		[Fact]
		public void APaidScanWithATilesInfoBoxOpenWhileProspectingShowsTheGemsItTook()
		{
			// Prospecting, the free scan done, a free tile's box is opened; the panel's scan then costs 50 of the 100 gems.
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PROSPECTING));
			ProspectingPanelWidget panel = null;
			GameStart.RunUntil(() => (panel = GameStart.Shown<ProspectingPanelWidget>()) != null);
			DefaultButtonWidget scan = panel.GetComponentsInChildren<DefaultButtonWidget>().First(b => b.transform.parent.name == "DeepScan");
			GameStart.Press(scan);
			GameStart.RunUntil(() => Systems.Get<ProspectingSystem>().CanScan && !Systems.Get<ProspectingSystem>().IsFreeScanAvailable);
			TapTile<FreeTileInfoBox>(new WorldMapCoordinates(_player.RegionId, _worldMap.PlayerBasePosition.X + 2, _worldMap.PlayerBasePosition.Y + 2));
			GameStart.Press(scan);
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().HardCurrency.CurrentValue == 50);
		}

		[Fact]
		public void TheDeliverButtonOfASpaceportsInfoBoxSendsTheUnobtainiumTheSetUpLoadsAndItsArrivalIsReportedInADialog()
		{
			const int unobtainium = 17;
			HoldTroops(1);
			_player.Stats[unobtainium] = 500;
			Send(new ElroRia.Millenium.Network.Commands.UpdatePlayerStatsCommand());
			// The map around the base, where the nearest spaceport stands.
			WorldMapCoordinates port = _worldMap.GetClosestSpaceportCoordinates(_worldMap.PlayerBasePosition);
			_worldMap.WorldmapObjectsRequest(port);
			GameStart.RunUntil(() => _worldMap.GetObjectAt(port) != null);
			DeliveryMarchReportNotice report = null;
			Action<DeliveryMarchReportEvent> onReport = e => report = e.DeliveryMarchReport;
			EventsManager.AddListener(onReport);

			// The tapped spaceport's info box: its deliver button opens the set-up with the delivery header, whose units carry what they can of the unobtainium held.
			Press(Tap<SpaceportInfoBox>(_worldMap.GetObjectAt(port)), "Deliver");
			Assert.NotNull(Opened<MarchSetupScreen>().GetComponentInChildren<MarchSetupDeliveryHeader>());
			QueueAndDeploy();
			March delivery = Assert.Single(Systems.Get<MarchSystem>().GetPlayerMarches());
			Assert.Equal(MarchType.PlayerToPlayerTransport, delivery.MarchData.Type);
			long carried = _server.World.Marches[delivery.MarchData.Id].Carried;
			Assert.InRange(carried, 1, 499);
			GameStart.RunUntil(() => Systems.Get<MillenniumStatsSystem>().Vip.CurrentValue == 500 - carried);

			// At the spaceport the load is handed in and reported; the units come home.
			_now = _now.AddSeconds(delivery.DurationData.SecondsDuration);
			GameStart.RunUntil(() => report != null);
			EventsManager.RemoveListener(onReport);
			Assert.Equal(carried, report.MillenniumDelivered);
			Assert.Equal(carried, _player.Delivered);
			// Its MTF points by GameConfig's hand-in bands: the 400 carried are in the band of 2 a unit (from 100).
			Assert.Equal(2 * carried, _player.MtfPoints);
			// The season's milestones reached show first; then the report's dialog shows the amount handed in; its OK closes it.
			Press(Opened<MtfRewardDialog>());
			MtfDeliveryReportDialog shown = Opened<MtfDeliveryReportDialog>();
			Assert.Contains(shown.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == carried.ToString());
			Press(shown);
			_now = _now.AddSeconds(delivery.DurationData.SecondsDuration);
			GameStart.RunUntil(() => Systems.Get<MarchSystem>().GetPlayerMarches().Count == 0);
			Assert.Equal(1, _player.Units[101]);
			// The convoy carries a delivery by itself: the set-up's deploy button sends one with no unit queued.
			Press(Tap<SpaceportInfoBox>(_worldMap.GetObjectAt(port)), "Deliver");
			GameStart.RunUntil(() => Systems.Get<MarchSystem>().MarchSetupHelper.GetDeploymentData(66) != null);
			Button(Opened<MarchSetupScreen>(), "Deploy").onClick.Invoke();
			GameStart.RunUntil(() => Systems.Get<MarchSystem>().GetPlayerMarches().Count == 1);
			Assert.Empty(_server.World.Marches[Systems.Get<MarchSystem>().GetPlayerMarches()[0].MarchData.Id].March.MarchData.PrivateData.Army.Units);

			// No more than held is carried, and only to a spaceport.
			MarchSetupModel again = Gathering(_worldMap.GetObjectAt(port).Id);
			again.MarchType = MarchType.MarchTeleportTo;
			again.Resources[unobtainium] = 501 - carried;
			Assert.Equal(Statuses.Rejected, Send(new SendDeliveryMarchCommand(again)).State);
			again.Resources[unobtainium] = 1;
			again.Target = _server.World.BaseOf(_server.World.Register("device-2", null, "secret", "en", "US"));
			Assert.Equal(Statuses.Rejected, Send(new SendDeliveryMarchCommand(again)).State);

			// Beside its dialog, the delivery's report (listed in Reports), opened from the mails screen, shows the unobtainium handed in.
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Mail.MailSystem>().GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 1);
			OpenTheReport();
			ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.CostsAndBenefitsRewardEntry handedIn = null;
			GameStart.RunUntil(() => (handedIn = GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailDetailsReportWidget>()?.GetComponentInChildren<ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.CostsAndBenefitsRewardEntry>()) != null);
			Assert.Equal(unobtainium, handedIn.Model.WodId);
			Assert.Equal(carried, handedIn.Model.RewardAmount);
			Assert.Contains(handedIn.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == carried.ToString());
		}

		[Fact]
		public void ADeliveryWithNothingToCarryIsNotSent_TheSetUpStaysOpenUnderItsDialog()
		{
			// A new player holds no unobtainium: the spaceport's deliver set-up loads none.
			WorldMapCoordinates port = _worldMap.GetClosestSpaceportCoordinates(_worldMap.PlayerBasePosition);
			_worldMap.WorldmapObjectsRequest(port);
			GameStart.RunUntil(() => _worldMap.GetObjectAt(port) != null);
			Press(Tap<SpaceportInfoBox>(_worldMap.GetObjectAt(port)), "Deliver");
			MarchSetupScreen setup = Opened<MarchSetupScreen>();
			GameStart.RunUntil(() => Systems.Get<MarchSystem>().MarchSetupHelper.GetDeploymentData(66) != null);
			Button(setup, "Deploy").onClick.Invoke();
			GenericDialog refused = Opened<GenericDialog>();
			Assert.Contains(refused.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Choose an amount to deliver.");
			Press(refused);
			Assert.True(setup.IsInitialized);
			Assert.Empty(Systems.Get<MarchSystem>().GetPlayerMarches());
		}

		[Fact]
		public void ADeliveryPastTheSeasonsMilestonesShowsTheirRewardsInTheSeasonsRewardDialog()
		{
			HoldTroops(8);
			_player.Stats[17] = 140;
			Send(new ElroRia.Millenium.Network.Commands.UpdatePlayerStatsCommand());
			WorldMapCoordinates port = _worldMap.GetClosestSpaceportCoordinates(_worldMap.PlayerBasePosition);
			_worldMap.WorldmapObjectsRequest(port);
			GameStart.RunUntil(() => _worldMap.GetObjectAt(port) != null);
			long packs = _player.ConsumableCount(3002);
			Press(Tap<SpaceportInfoBox>(_worldMap.GetObjectAt(port)), "Deliver");
			QueueAndDeploy();
			_now = _now.AddSeconds(Assert.Single(Systems.Get<MarchSystem>().GetPlayerMarches()).DurationData.SecondsDuration);

			// The 140 held, all carried, give 280 points, past the milestones of 100 and 250 (a food pack, then two).
			MtfRewardDialog shown = Opened<MtfRewardDialog>();
			Assert.Contains(shown.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Season rewards");
			Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Mail.Widgets.MailDetailsItemListWithHeaderEntry>().Single().Model.RewardAmount);
			Assert.Equal(packs + 3, _player.ConsumableCount(3002));
		}

		[Fact]
		public void ImpossibleRequestsAreRefused()
		{
			WorldMapCoordinates free = new WorldMapCoordinates(_player.RegionId, 30, 30);
			// Teleport: without the item, onto a taken tile, into another region.
			Assert.Equal(Statuses.Rejected, Send(new TeleportPlayerBaseCommand(4401, free)).State);
			_player.AddConsumables(4401, 3);
			Assert.Equal(Statuses.Rejected, Send(new TeleportPlayerBaseCommand(4401, _worldMap.PlayerBasePosition)).State);
			Assert.Equal(Statuses.Rejected, Send(new TeleportPlayerBaseCommand(4401, new WorldMapCoordinates(_player.RegionId + 1, 30, 30))).State);
			Assert.Equal(3, _player.ConsumableCount(4401));

			// Bookmarks: an empty or taken name, off the map, an unknown id.
			EventsManager.SendEvent(new CreateWorldMapBookmarkEvent().Set("A", WorldMapBookmarkType.Enemy, free));
			GameStart.RunUntil(() => _worldMap.BookmarksController.GetWorldMapBookmarksList().Count == 1);
			Assert.Equal(Statuses.Rejected, Send(new CreateWorldMapBookmarkCommand(free, "A", WorldMapBookmarkType.Enemy)).State);
			Assert.Equal(Statuses.Rejected, Send(new CreateWorldMapBookmarkCommand(free, " ", WorldMapBookmarkType.Enemy)).State);
			Assert.Equal(Statuses.Rejected, Send(new CreateWorldMapBookmarkCommand(new WorldMapCoordinates(_player.RegionId, -1, 5), "B", WorldMapBookmarkType.Enemy)).State);
			Assert.Equal(Statuses.Rejected, Send(new DeleteWorldMapBookmarkCommand(new List<long> { 424242 })).State);
			Assert.Single(_player.Bookmarks);

			// Marches: no revealed vein there, no units, more than held; a recall of a march that does not exist.
			List<WorldMapObject> veins = _server.World.Scan(_player);
			veins[1].RevealedVeinData = new RevealedVeinData { LevelAndQualityWodId = 1, SecondsDuration = 3600 };
			Assert.Equal(Statuses.Rejected, Send(new SendGatheringMarchCommand(Gathering(veins[0].Id))).State);
			Assert.Equal(Statuses.Rejected, Send(new SendGatheringMarchCommand(Gathering(veins[1].Id, 0))).State);
			Assert.Equal(Statuses.Rejected, Send(new SendGatheringMarchCommand(Gathering(veins[1].Id, 1001))).State);
			Assert.Equal(Statuses.Rejected, Send(new RecallMarchCommand(_player.BaseId, 424242, 0, false)).State);
			Assert.Equal(Statuses.Rejected, Send(new SpeedUpMarchCommand(_player.BaseId, 424242, 0, false)).State);
			// A scout of one's own base or of a shielded one; an occupation of a taken tile.
			PlayerState other = _server.World.Register("device-2", null, "secret", "en", "US");
			other.ShieldUntil = _now.AddHours(1);
			MarchSetupModel scout = new MarchSetupModel { MarchType = MarchType.Scout, OwningBasePosition = _worldMap.GetOwningBasePosition(), TargetWorldMapObjectId = _server.World.BaseOf(other).Id };
			Assert.Equal(Statuses.Rejected, Send(new SendScoutingMarchCommand(scout)).State);
			scout.TargetWorldMapObjectId = _player.BaseId;
			Assert.Equal(Statuses.Rejected, Send(new SendScoutingMarchCommand(scout)).State);
			MarchSetupModel occupy = Gathering(0);
			occupy.TargetCoordinates = (WorldMapCoordinates)veins[1].Position;
			Assert.Equal(Statuses.Rejected, Send(new SendOccupyTileMarchCommand(occupy)).State);
			Assert.Empty(_server.World.Marches);
			// A moving march turns back only with the recall item.
			SendMarch(Gathering(veins[1].Id));
			Assert.Equal(Statuses.Rejected, Send(new RecallMarchCommand(_player.BaseId, Systems.Get<MarchSystem>().GetPlayerMarches()[0].MarchData.Id, 4403, false)).State);

			// Prospecting: a scan before its time finds nothing new (it answers the last finds), a deep scan once a new
			// player's hard currency is spent on two, a reveal without a premium probe.
			Assert.Equal(Statuses.Resolved, Send(new ScanVeinsCommand()).State);
			int found = _player.ScannedVeins.Count;
			Assert.Equal(Statuses.Resolved, Send(new ScanVeinsCommand()).State);
			Assert.Equal(found, _player.ScannedVeins.Count);
			Assert.Equal(Statuses.Resolved, Send(new DeepScanCommand()).State);
			Assert.Equal(Statuses.Resolved, Send(new DeepScanCommand()).State);
			Assert.Equal(Statuses.Rejected, Send(new DeepScanCommand()).State);
			Assert.Equal(Statuses.Rejected, Send(new RevealScannedObjectCommand(_player.BaseId, veins[0].Position, 43)).State);
			// A reveal on a tile no scan found anything on.
			Assert.Equal(Com.Elroria.Millennium.Protobuf.ErrorCodes.NothingToReveal, GameStart.RunUntilEvent<ElroRia.Millenium.UI.Events.Dialog.OpenErrorDialog>(() => Send(new RevealScannedObjectCommand(_player.BaseId, _server.World.BaseOf(_player).Position, 40))).Code);
		}

		/// <summary>The dialog of that type once the dialog manager has shown it.</summary>
		private static T Opened<T>() where T : Widget
		{
			T dialog = null;
			GameStart.RunUntil(() => (dialog = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(d => d.IsInitialized && d.gameObject.activeInHierarchy)) != null);
			return dialog;
		}

		private static UnityEngine.UI.Toggle Toggle(Widget dialog, string slot)
		{
			return dialog.GetComponentsInChildren<UnityEngine.UI.Toggle>().Single(t => t.transform.parent.name == slot);
		}

		private static UnityEngine.UI.Button Button(Widget widget, string slot)
		{
			return widget.GetComponentsInChildren<DefaultButtonWidget>().Single(b => b.transform.parent.name == slot).GetComponent<UnityEngine.UI.Button>();
		}

		/// <summary>Presses the dialog's affirmative button and waits until the dialog is gone.</summary>
		private static void Press(Widget dialog)
		{
			dialog.GetComponentInChildren<DialogActionBar>().AffirmativeButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.RunUntil(() => !dialog.IsInitialized);
		}

		/// <summary>The player taps the object on the map (the event its view sends, with the object's type and the
		/// client's copy of the object once the map around it is loaded); the content of the info box it opens, once shown.</summary>
		private T Tap<T>(WorldMapObject serverObject) where T : InfoBoxWidget
		{
			WorldMapCoordinates at = (WorldMapCoordinates)serverObject.Position;
			_worldMap.WorldmapObjectsRequest(at);
			GameStart.RunUntil(() => _worldMap.GetObjectById(serverObject.Id) != null);
			WorldMapObject tapped = _worldMap.GetObjectById(serverObject.Id);
			EventsManager.SendEvent(new WorldMapObjectClickedEvent().Set(tapped, _worldMap.GetObjectType(tapped), at));
			return ShownInfoBox<T>();
		}

		/// <summary>The player taps a tile with no object (the map input's tile event); the info box's content once shown.</summary>
		private T TapTile<T>(WorldMapCoordinates tile) where T : InfoBoxWidget
		{
			EventsManager.SendEvent(new WorldMapTileClickedEvent().Set(tile, _worldMap.GetTileTypeAt(tile), null));
			return ShownInfoBox<T>();
		}

		/// <summary>The player founds an alliance by the game's event; the client is told it is a member.</summary>
		private AllianceState JoinOwnAlliance()
		{
			EventsManager.SendEvent(new CreateAllianceEvent().Set("Guard", "", 1, 7001, "GRD"));
			GameStart.RunUntil(() => Systems.Get<ElroRia.Millenium.Alliance.AllianceSystem>().AllianceId > 0);
			return _server.World.FindAlliance(_player.AllianceId);
		}

		private static T ShownInfoBox<T>() where T : InfoBoxWidget
		{
			T box = null;
			GameStart.RunUntil(() => (box = GameStart.Shown<T>()) != null && box.GetComponentsInChildren<DefaultButtonWidget>().Length > 0);
			return box;
		}

		/// <summary>Presses the info box's button that reads `text`.</summary>
		private static void Press(InfoBoxWidget box, string text)
		{
			GameStart.Press(box.GetComponentsInChildren<DefaultButtonWidget>().Single(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>()?.text == text));
		}

		/// <summary>On the world map (the footer's main button), the HUD's march list opened by its toggle: its first entry.</summary>
		private static MarchManagerInfoBox MarchListEntry()
		{
			HudFooter footer = null;
			GameStart.RunUntil(() => (footer = GameStart.Shown<HudFooter>()) != null);
			footer.transform.Find("Main").GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			MarchManagerScreenEdgeWidget edge = null;
			GameStart.RunUntil(() => (edge = GameStart.Shown<MarchManagerScreenEdgeWidget>()) != null);
			GameStart.Press(edge.GetComponentInChildren<BasicToggleButtonWidget>());
			MarchManagerInfoBox entry = null;
			GameStart.RunUntil(() => (entry = edge.GetComponentInChildren<EntryList>()?.GetEntryWidget(0) as MarchManagerInfoBox) != null);
			return entry;
		}

		/// <summary>The mercenary base beside the spaceport nearest the player's base, once the map shows it.</summary>
		private WorldMapObject MercenaryBaseNearby()
		{
			WorldMapCoordinates port = _worldMap.GetClosestSpaceportCoordinates(_worldMap.PlayerBasePosition);
			_worldMap.WorldmapObjectsRequest(port);
			WorldMapObject mercenary = null;
			GameStart.RunUntil(() => (mercenary = _worldMap.GetObjectAt(new WorldMapCoordinates(port.RegionId, port.X + _server.World.MercenaryBaseOffset, port.Y))) != null);
			return mercenary;
		}

		/// <summary>The newest report, opened as the player does: the HUD's mail button, then its entry.</summary>
		private void OpenTheReport()
		{
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Chat.Widgets.ChatFooter>().transform.Find("HudMailButton").GetComponent<ExpandingButton>());
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailEntry>() != null);
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailEntry>().GetComponentInChildren<DefaultButtonWidget>());
		}

		/// <summary>The base holds these troops (unit 101), as its query tells the client.</summary>
		private void HoldTroops(long amount)
		{
			_player.Units[101] = amount;
			// The city scene that asks for the base after the login is not shipped: its event instead.
			EventsManager.SendEvent<ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent>(null);
			GameStart.RunUntil(() => Systems.Get<UnitsSystem>().GetOwnedCount(101) == amount);
		}

		/// <summary>On the march set-up screen once shown (its deployment query answered): its queue button, then its deploy button; waits for the march.</summary>
		private static void QueueAndDeploy()
		{
			MarchSetupScreen setup = Opened<MarchSetupScreen>();
			MarchSystem marches = Systems.Get<MarchSystem>();
			GameStart.RunUntil(() => marches.MarchSetupHelper.GetDeploymentData(1019) != null);
			int before = marches.GetPlayerMarches().Count;
			Button(setup, "QueueMax").onClick.Invoke();
			Button(setup, "Deploy").onClick.Invoke();
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count > before && !setup.IsInitialized);
		}

		/// <summary>What the march set-up's send button does once the march is validated; waits for the march.</summary>
		private static void SendMarch(MarchSetupModel model)
		{
			MarchSystem marches = Systems.Get<MarchSystem>();
			int before = marches.GetPlayerMarches().Count;
			marches.MarchSetupHelper.SendMarch(model);
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count > before);
		}

		private static IPromise Send(IClientServerCommand command)
		{
			IPromise sent = Systems.Get<ISendCommand>().SendCommand(command);
			GameStart.RunUntil(() => sent.State != Statuses.Pending);
			return sent;
		}

		/// <summary>The march set-up's model of a gathering march from the player's base.</summary>
		private MarchSetupModel Gathering(long veinId, long units = 10)
		{
			MarchSetupModel model = new MarchSetupModel { MarchType = MarchType.GatherResources, OwningBasePosition = _worldMap.GetOwningBasePosition(), TargetWorldMapObjectId = veinId };
			if (units > 0)
				model.Units[1] = units;
			return model;
		}

		[Fact]
		public void AGatheringMarchLootsItsVeinsItemsAsTimePassesWhichTheVeinsQueryListsAndTheRecallOrItsFullLoadBringsHome()
		{
			WorldMapObject vein = _server.World.Scan(_player)[0];
			// A vein of richness 3 revealed by a probe is of level and quality 3: it holds its level's most unobtainium, and its
			// loot boxes' power (300, doubled by the quality) lets all their contents through but the food pack (up to 250).
			vein.UnrevealedVeinData.RichnessWodId = 3;
			_player.Stats[40] = 1;
			Assert.Equal(Statuses.Resolved, Send(new RevealScannedObjectCommand(_player.BaseId, vein.Position, 40)).State);
			MarchSystem marches = Systems.Get<MarchSystem>();
			SendMarch(Gathering(vein.Id));
			long id = marches.GetPlayerMarches()[0].MarchData.Id;
			_now = _now.AddSeconds(marches.GetMarch(id).DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetMarch(id)?.Status == MarchStatus.Gathering);
			Func<RevealedVeinPrivateMessage> query = () => GameStart.RunUntilEvent<Assets.ElroRia.Millenium.Scripts.Network.Events.ServerRevealedVeinQueryEvent>(
				() => EventsManager.SendEvent(new RevealedVeinQueryEvent().Set(vein.Id))).PrivateData;
			Assert.Empty(query().ConsumablesLooted);

			// Three draws (one each VeinLootSeconds of gathering), two items of the first box each.
			_now = _now.AddSeconds(3 * _server.World.VeinLootSeconds);
			RevealedVeinPrivateMessage mine = query();
			Assert.InRange(mine.ConsumablesLooted.Sum(item => item.Amount), 6, 100);
			Assert.All(mine.ConsumablesLooted, item => Assert.Contains(item.WodId, new[] { 3001, 3003, 4402, 601, 602 }));
			Assert.Equal(10 * 300, mine.TotalLoadCapacity);
			Assert.Equal(8000, mine.Millennium);
			Dictionary<int, long> held = mine.ConsumablesLooted.ToDictionary(item => item.WodId, item => _player.ConsumableCount(item.WodId));
			double unobtainium = _player.StatValue(17);

			// Recalled before its load is full, the march brings the items home, and the unobtainium it mined, which leaves the vein.
			Assert.InRange(mine.CurrentLoadCapacity, 1, mine.TotalLoadCapacity - 1);
			Assert.Equal(Statuses.Resolved, Send(new RecallMarchCommand(_player.BaseId, id, 0, false)).State);
			_now = _now.AddSeconds(marches.GetMarch(id).DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 0);
			// The inventory notice has the client ask for them.
			GameStart.RunUntil(() => mine.ConsumablesLooted.All(item => Systems.Get<ElroRia.Moonshots.Millenium.Consumables.InventorySystem>().GetConsumableCountById(item.WodId) == held[item.WodId] + item.Amount));
			Assert.All(mine.ConsumablesLooted, item => Assert.Equal(held[item.WodId] + item.Amount, _player.ConsumableCount(item.WodId)));
			Assert.Equal(unobtainium + mine.CurrentLoadCapacity, _player.StatValue(17));
			Assert.Equal(8000 - mine.CurrentLoadCapacity, vein.RevealedVeinData.CurrentResourceAmount);
			// Its owner gets the returning march's report, listed in Reports.
			ElroRia.Millenium.Mail.MailSystem mails = Systems.Get<ElroRia.Millenium.Mail.MailSystem>();
			GameStart.RunUntil(() => mails.GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 1);

			// Sent again, its camp gathers for the time until its load is full (which the vein query tells too), then comes home by itself with the load and its draws.
			SendMarch(Gathering(vein.Id));
			id = marches.GetPlayerMarches()[0].MarchData.Id;
			_now = _now.AddSeconds(marches.GetMarch(id).DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetMarch(id)?.Status == MarchStatus.Gathering);
			Assert.Equal(query().SecondsDuration, marches.GetMarch(id).DurationData.SecondsDuration);
			_now = _now.AddSeconds(marches.GetMarch(id).DurationData.SecondsDuration - 1);
			mine = query();
			unobtainium = _player.StatValue(17);
			held = mine.ConsumablesLooted.ToDictionary(item => item.WodId, item => _player.ConsumableCount(item.WodId));
			_now = _now.AddSeconds(1);
			GameStart.RunUntil(() => marches.GetMarch(id) is March back && marches.IsMarchReturning(back));
			_now = _now.AddSeconds(marches.GetMarch(id).DurationData.SecondsDuration);
			GameStart.RunUntil(() => marches.GetPlayerMarches().Count == 0);
			Assert.Equal(unobtainium + mine.TotalLoadCapacity, _player.StatValue(17));
			Assert.NotEmpty(mine.ConsumablesLooted);
			Assert.All(mine.ConsumablesLooted, item => Assert.Equal(held[item.WodId] + item.Amount, _player.ConsumableCount(item.WodId)));
			// Its report, the newest, opened from the mails screen: its list, headed "Loot", shows the full load's unobtainium first.
			GameStart.RunUntil(() => mails.GetMailsByType(Com.Elroria.Millennium.Protobuf.Mail.Category.Report).Count == 2);
			OpenTheReport();
			ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.CostsAndBenefitsRewardEntry brought = null;
			GameStart.RunUntil(() => (brought = GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailDetailsReportWidget>()?.GetComponentInChildren<ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.CostsAndBenefitsRewardEntry>()) != null);
			Assert.Equal(17, brought.Model.WodId);
			Assert.Contains(brought.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Unobtainium");
			Assert.Equal(mine.TotalLoadCapacity, brought.Model.RewardAmount);
			Assert.Contains(GameStart.Shown<ElroRia.Millenium.Mail.Widgets.MailDetailsReportWidget>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Loot");
		}

		[Fact]
		public void TheVeinQueryIsRefusedForAnUnknownVeinAndForOneNobodyGathersOn()
		{
			WorldMapObject vein = _server.World.Scan(_player)[0];
			Assert.Equal(Statuses.Rejected, Send(new RevealedVeinQueryCommand(vein.Id)).State);
			vein.RevealedVeinData = new RevealedVeinData { LevelAndQualityWodId = 1, SecondsDuration = 3600 };
			vein.UnrevealedVeinData = null;
			Assert.Equal(Statuses.Rejected, Send(new RevealedVeinQueryCommand(vein.Id)).State);
			Assert.Equal(Statuses.Rejected, Send(new RevealedVeinQueryCommand(424242)).State);
		}

		[Fact]
		public void TheProbesScreensUseButtonReadsUse()
		{
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PROSPECTING));
			ProspectingPanelWidget panel = null;
			GameStart.RunUntil(() => (panel = GameStart.Shown<ProspectingPanelWidget>()) != null);
			GameStart.Press(panel.GetComponentsInChildren<DefaultButtonWidget>().First(b => b.transform.parent.name == "GetProbes"));
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry>() != null);
			UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry>().First().transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons.ConsumableUseInput>() != null);
			Assert.Equal("Use", GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons.ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>().GetComponentInChildren<TMPro.TMP_Text>().text);
		}

		[Fact]
		public void AFindTappedWithNoPremiumProbeShowsItsDialog_WhoseGetProbesAsThePanelsOpensTheProbesScreen_WhereProbesBoughtAndUsedChangeTheCounts()
		{
			ProspectingSystem prospecting = Systems.Get<ProspectingSystem>();
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PROSPECTING));
			ProspectingPanelWidget panel = null;
			GameStart.RunUntil(() => (panel = GameStart.Shown<ProspectingPanelWidget>()) != null);
			// A new player holds no premium probe: a find's tap with it chosen sends the grid manager's dialog (as its unshipped marker does).
			prospecting.SetSelectedProbe(43);
			Assert.False(prospecting.CanSendProbe);
			EventsManager.SendEvent(prospecting.ProspectingScanGridObjectManager._errorPremiumDialog);
			ElroRia.Millenium.WorldMap.Widgets.InsufficientProbeDialog.InsufficientProbeDialog dialog = null;
			GameStart.RunUntil(() => (dialog = GameStart.Shown<ElroRia.Millenium.WorldMap.Widgets.InsufficientProbeDialog.InsufficientProbeDialog>()) != null);
			GameStart.Press(dialog.GetComponentInChildren<DialogActionBar>().AffirmativeButton);
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.ConsumableUseProbesBar>() != null && GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry>() != null);
			UnityEngine.Object.FindObjectsOfType<ElroRia.Millenium.Consumables.Widgets.ConsumableEntry>().Single(e => e.Model.ConsumableId == 3015).transform.Find("Action").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			GameStart.Press(GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons.ConsumableUseInput>().GetComponentInChildren<DefaultButtonWidget>());
			GameStart.RunUntil(() => prospecting.PremiumProbesAmmount == 1);
			Assert.Equal(50, _player.StatValue(1));
			Assert.Equal("1", GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.ConsumableUseProbesBar>().transform.Find("PremiumProbeQuantity").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			// Back in prospecting (the screen left it), the panel's premium count shows it; its "Get probes" opens the same screen.
			EventsManager.SendEvent<CloseActiveScreen>(null);
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.ConsumableUseProbesScreen>() == null);
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.PROSPECTING));
			GameStart.RunUntil(() => (panel = GameStart.Shown<ProspectingPanelWidget>()) != null && panel.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == "1/5"));
			GameStart.Press(panel.GetComponentsInChildren<DefaultButtonWidget>().First(b => b.transform.parent.name == "GetProbes"));
			GameStart.RunUntil(() => GameStart.Shown<ElroRia.Millenium.Consumables.Widgets.UseScreens.ConsumableUseProbesScreen>() != null);
		}
	}
}
