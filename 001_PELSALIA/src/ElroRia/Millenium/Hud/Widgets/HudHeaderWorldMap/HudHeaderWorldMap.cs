/*
 * Builds the world-map HUD header. It wires each button's action and resource model into its slot
 * parameters, then spawns all seven slot widgets in parallel. The Canvas is disabled once
 * initialization finishes and is re-enabled by any GameStateChangedEvent whose state is not
 * PLAYER_BASE. The same events set which buttons are interactable. Button presses only send
 * events: opening screens or the region dialog, moving the map to a spaceport, or switching the
 * game state to WORLD_MAP.
 */
using PELSALIA.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Scripts.Hud.Events;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.UI.Widgets.Buttons;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using ElroRia.Millenium.UI.Widgets.Dialogs;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hud.Widgets.HudHeaderWorldMap
{
	public class HudHeaderWorldMap : Widget<WidgetParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent BookmarksButton;

		[SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent JumpToCoordinatesButton;

		[SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent SpaceportButton;

		[SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent RegionViewButton;

		[SerializeField]
		[SlotConstrain(typeof(TopHudButtonWidget))]
		protected TopHudButtonSlotContent Vip;

		[SerializeField]
		[SlotConstrain(typeof(TopHudButtonWidget))]
		protected TopHudButtonSlotContent HardCurrency;

		[SerializeField]
		[SlotConstrain(typeof(WorldMapPositionIndicator))]
		protected SlotContent PositionIndicator;

		[SerializeField] private AssetReference _worldMapBookMarkScreen = default;
		[SerializeField] private AssetReference _regionInputDialog = default;
		[SerializeField] protected AssetReference EventsScreenAsset = default;
		[SerializeField] protected AssetReference HCShopScreen = default;

		/// <summary>
		/// Holds a Canvas, not a CanvasGroup; toggling enabled shows or hides the whole header.
		/// </summary>
		private Canvas _canvasGroup;
		private OpenDialog _openRegionInputDialog;
		/// <summary>
		/// Index passed to GetSpaceportCoordinatesAt; it starts at 0 and is never reset.
		/// </summary>
		private int _spacePortPressedCount;

		protected override void Awake()
		{
			base.Awake();
			_canvasGroup = GetComponent<Canvas>();
			// The dialog event is built once here and resent on every press of the coordinates
			// button; its callback is OnGoToWorldMap.
			_openRegionInputDialog = new OpenDialog()
				.Set(_regionInputDialog.AssetName, new DialogWithRegionCoordinatesParameters().Set(OnGoToWorldMap, null));
		}

		/// <summary>
		/// Converts the entered coordinates to a tile index through WorldMapSystem and asks for
		/// navigation to that tile.
		/// </summary>
		private void OnGoToWorldMap(WorldMapCoordinates worldMapCoordinates)
		{
			EventsManager.SendEvent(
				new GoToEvent().Set(GoToType.GoToWorldMapPosition,
					Systems.Get<WorldMapSystem>().GetTileIndex(worldMapCoordinates)));
		}

		protected override IPromise InitializeData()
		{
			return SpawnWidgets();
		}

		protected override void AddListeners()
		{
			// Registered before the base listeners; RemoveListeners clears every listener on this
			// object.
			this.Listeners().Add<GameStateChangedEvent>(OnChangeGameStateEvent);
			base.AddListeners();
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			this.Listeners().RemoveAll();
		}

		private IPromise SpawnWidgets()
		{
			// Actions and resource models must be set before spawning, because each slot is
			// spawned from its Parameters.
			BookmarksButton.Parameters.Action = BookmarksButtonPressed;
			JumpToCoordinatesButton.Parameters.Action = JumpToCoordinateButtonPressed;
			SpaceportButton.Parameters.Action = SpaceportButtonPressed;
			RegionViewButton.Parameters.Action = RegionViewButtonPressed;
			HardCurrency.Parameters.ResourceModel = Systems.Get<MillenniumStatsSystem>().HardCurrency;
			Vip.Parameters.ResourceModel = Systems.Get<MillenniumStatsSystem>().Vip;

			Vip.Parameters.Action = VipButtonPressed;
			HardCurrency.Parameters.Action = HardCurrencyButtonPressed;

			// Resolves only once all seven slot widgets have spawned.
			return Promise.All(
				SpawnContentInLayout(BookmarksButton, BookmarksButton.Parameters),
				SpawnContentInLayout(JumpToCoordinatesButton, JumpToCoordinatesButton.Parameters),
				SpawnContentInLayout(SpaceportButton, SpaceportButton.Parameters),
				SpawnContentInLayout(RegionViewButton, RegionViewButton.Parameters),
				SpawnContentInLayout(Vip, Vip.Parameters),
				SpawnContentInLayout(PositionIndicator, null),
				SpawnContentInLayout(HardCurrency, HardCurrency.Parameters)
			);
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			// The header starts hidden after initialization and stays hidden until a game state
			// other than PLAYER_BASE is reported.
			_canvasGroup.enabled = false;
		}

		private void BookmarksButtonPressed()
		{
			EventsManager.SendEvent(new OpenScreen().Set(_worldMapBookMarkScreen.AssetName));
		}

		private void JumpToCoordinateButtonPressed()
		{
			// The header event goes out before the dialog is opened.
			EventsManager.SendEvent<HudHeaderWorldMapEvent>();
			EventsManager.SendEvent(_openRegionInputDialog);
		}

		private void SpaceportButtonPressed()
		{
			EventsManager.SendEvent<HudHeaderWorldMapEvent>();
			var _worldMapSystem = Systems.Get<WorldMapSystem>();
			// _spacePortPressedCount advances on each press, so repeated presses cycle through the
			// spaceports.
			var position = _worldMapSystem.GetSpaceportCoordinatesAt(_spacePortPressedCount++);
			// The map position change is sent first, then the locate event with the same
			// position's tile index.
			EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(position));
			EventsManager.SendEvent(new OnLocateSpaceportEvent().Set(_worldMapSystem.GetTileIndex(position)));
		}

		private void RegionViewButtonPressed()
		{
			EventsManager.SendEvent<HudHeaderWorldMapEvent>();
			EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
		}

		private void VipButtonPressed()
		{
			EventsManager.SendEvent(new OpenScreen().Set(EventsScreenAsset.AssetName));
		}
		
		private void HardCurrencyButtonPressed()
		{
			// The click is tracked before the shop screen opens.
			EventsManager.SendEvent(new ShopClickTrackingEvent(ShopClickSource.HudHeaderWorldMap));
			EventsManager.SendEvent(new OpenScreenWithTabs().Set(HCShopScreen.AssetName));
		}

		private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
		{
			// Example: PROSPECTING disables jump, bookmarks and spaceport but keeps region view
			// and shows the canvas. WORLD_MAP disables only region view. PLAYER_BASE enables all
			// four buttons but hides the canvas.
			JumpToCoordinatesButton.As<ExpandingButton>().Interactable =
				eventData.ActiveGameState != GameStateEnum.PROSPECTING;
			BookmarksButton.As<ExpandingButton>().Interactable =
				eventData.ActiveGameState != GameStateEnum.PROSPECTING;
			RegionViewButton.As<ExpandingButton>().Interactable =
				eventData.ActiveGameState != GameStateEnum.WORLD_MAP;
			SpaceportButton.As<ExpandingButton>().Interactable =
				eventData.ActiveGameState != GameStateEnum.PROSPECTING;
			_canvasGroup.enabled = eventData.ActiveGameState != GameStateEnum.PLAYER_BASE;

		}
	}
}
