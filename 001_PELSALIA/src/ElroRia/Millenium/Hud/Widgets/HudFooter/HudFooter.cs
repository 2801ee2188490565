/*
 * Runs the bottom HUD bar. It wires each footer button to an action, spawns the slot widgets
 * together, and tracks two values: the current game state and whether any screen is open. Those
 * values come from game-state and first/last-screen events, and they decide what the main button
 * does, which icon it shows and whether the shadow slot is enabled. Requests to change game state
 * are also handled here: a real transition is reported to the tracking system, then rebroadcast as
 * a changed notification that this same widget listens to.
 */
using PELSALIA.Millennium;
using PELSALIA.MoonshotsShared;
using ElroRia.Millenium.Chat.Widgets;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Hud.Widgets.Notifications;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Scripts.Utils;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.UI.Helpers.Events;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Hud.Widgets.HudFooter
{
    public class HudFooter : Widget<WidgetParameters>, IValidateAssetCallbackReceiver
    {
        [SerializeField]
        protected ExpandingButtonSlotContentBehaviour MainButton;
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        [FormerlySerializedAs("ProspectingButton")]
        protected ExpandingButtonSlotContent QuestButton;
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent ItemsButton;
        [SerializeField]
        [SlotConstrain(typeof(AllianceButton))]
        protected ExpandingButtonSlotContent AllianceButton;
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent GameMenuButton;
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Shadow;
        [SerializeField]
        [SlotConstrain(typeof(ChatFooter))]
        protected SlotContent Chat;
        [SerializeField]
        [SlotConstrain(typeof(NotificationAreaWidget))]
        protected SlotContent NotificationArea;

        [SerializeField]
        private Sprite _worldMapNavigationSprite;
        [SerializeField]
        private Sprite _playerBaseNavigationSprite;

        /// <summary>
        /// Set only from GameStateChangedEvent, so it holds the enum's default value until the
        /// first notification arrives.
        /// </summary>
        private GameStateEnum _currentGameState;
        /// <summary>
        /// True from FirstScreenOpened until LastScreenClosed; read by the main-button choice and
        /// by RefreshShadow.
        /// </summary>
        private bool _screenIsOpened;

        [SerializeField]
        protected AssetReference GameMenuScreenAsset;
        [SerializeField]
        protected AssetReference ConsumablesScreen;
        [SerializeField]
        [FormerlySerializedAs("DEBUGSCREEN")]
        protected AssetReference DebugScreen;
        /// <summary>
        /// Asset names compared with FirstScreenOpened.WidgetId; opening one of these screens does
        /// not force the player out of prospecting.
        /// </summary>
        [SerializeField]
        protected List<AssetReference> ProspectingExceptionScreens;
        [SerializeField]
        [Tooltip("Screens that need to be closed before opening quests")]
        private List<AssetReference> _questbookScreensToClose;
        [SerializeField]
        [Tooltip("Reference to the screen to open for quests")]
        protected AssetReference QuestScreen;

        private WidgetLoadingTransition _widgetLoading;

        [SerializeField]
        private PlayableMoonshots _showAnimation;

        [SerializeField]
        [NotNull]
        private Canvas _canvas;

        private IGameStateTrackWritingSystem _gameStateTrackWritingSystem;
        /// <summary>
        /// One instance of each event is kept and passed through Set before every send, rather than
        /// a new one being built per send.
        /// </summary>
        private ChangeGameStateEvent _changeGameStateEvent = new ChangeGameStateEvent();
        private GameStateChangedEvent _gameStateChangedEvent = new GameStateChangedEvent();

        public IGameStateTrackWritingSystem GameStateTrackWritingSystem
        {
            get
            {
                // Resolved from Systems on first access and cached; later reads reuse the stored
                // reference.
                if (_gameStateTrackWritingSystem == null)
                {
                    _gameStateTrackWritingSystem = Systems.Get<IGameStateTrackWritingSystem>();
                }

                return _gameStateTrackWritingSystem;
            }
        }


        public override bool Visible
        {
            // Visibility is only the canvas's enabled flag, so hiding stops drawing but leaves the
            // GameObject active and its listeners registered.
            get { return _canvas.enabled; }
            set { _canvas.enabled = value; }
        }

        protected override IPromise InitializeData()
        {
            // Kept hidden while the slots load; OnInitialized turns it back on.
            Visible = false;

            // Actions are assigned before spawning so each spawned button gets them in its
            // parameters; MainButton is not spawned in this call, and its action goes through
            // SlotParameters.
            MainButton.SlotParameters.Action = MainButtonPressed;
            ItemsButton.Parameters.Action = ItemsButtonPressed;
            QuestButton.Parameters.Action = QuestButtonPressed;
            GameMenuButton.Parameters.Action = GameMenuButtonPressed;
            AllianceButton.Parameters.Action = AllianceButtonPressed;

            // Every slot spawns at once, and the returned promise settles only after all seven
            // spawns have settled.
            return Promise.All(
                SpawnContentInLayout(QuestButton, QuestButton.Parameters),
                SpawnContentInLayout(ItemsButton, ItemsButton.Parameters),
                SpawnContentInLayout(AllianceButton, AllianceButton.Parameters),
                SpawnContentInLayout(GameMenuButton, GameMenuButton.Parameters),
                SpawnContentInLayout(Chat),
                SpawnContentInLayout(Shadow, Shadow.Parameters),
                SpawnContentInLayout(NotificationArea));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // The shadow starts disabled; RefreshShadow enables it later while prospecting or
            // while a screen is open.
            _layoutInstance.DisableSlot(Shadow);

            Visible = true;
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            // Both game-state event types go to the two OnChangeGameStateEvent overloads, and the
            // parameter type picks which one runs.
            this.Listeners().Add<GameStateChangedEvent>(OnChangeGameStateEvent)
                .Add<FirstScreenOpened>(OnFirstScreenOpened)
                .Add<ChangeHudFooterVisibilityEvent>(OnChangeHudFooterVisibilityEvent)
                .Add<LastScreenClosed>(OnLastScreenClosed)
                .Add<ChangeGameStateEvent>(OnChangeGameStateEvent)
                .Add<ShowHudEvent>(OnShowHudEvent)
                .Add<HideHudEvent>(OnHideHudEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // Clears every listener registered on this widget through Listeners(), not only the
            // ones added in AddListeners.
            this.Listeners().RemoveAll();
        }

        private void OnShowHudEvent(ShowHudEvent eventData)
        {
            // On the animated path, OnComplete runs when the animation ends; on the instant path,
            // it runs right away.
            if (eventData.Animate)
            {
                _showAnimation.Play(eventData.OnComplete);
            }
            else
            {
                // Started backwards, the animation stands at its shown end; it is stopped there at
                // once and turned forward, so an instant hide rewinds it to the hidden start.
                _showAnimation.PlayBackward().Stop().Forward();
                eventData.OnComplete();
            }
        }

        private void OnHideHudEvent(HideHudEvent eventData)
        {
            if (eventData.Animate)
            {
                // Playing backward from the shown end takes the bar to its hidden state and calls
                // OnComplete when done.
                _showAnimation.PlayBackward(eventData.OnComplete);
            }
            else
            {
                _showAnimation.Rewind();
                eventData.OnComplete();
            }
        }

        private void MainButtonPressed()
        {
            // Examples: no screen open in PLAYER_BASE goes to the world map; no screen open in
            // WORLD_MAP goes to the player base; a screen open over WORLD_MAP sends WORLD_MAP
            // again and closes the screens.
            if (ShouldMainButtonOpenWorlMap)
            {
                SwitchToWorldMap();
            }
            else
            {
                SwitchToPlayerBase();
            }

            // Screens are closed only after the state request has been sent, and only if one is
            // open.
            if (_screenIsOpened)
            {
                EventsManager.SendEvent<CloseAllScreens>();
            }
        }

        private bool ShouldMainButtonOpenWorlMap
        {
            get
            {
                // && binds tighter than ||, so this reads as (no screen open and in PLAYER_BASE)
                // or (screen open and in WORLD_MAP or PROSPECTING); every other combination leads
                // to the player base.
                return !_screenIsOpened &&
                    _currentGameState == GameStateEnum.PLAYER_BASE || _screenIsOpened &&
                    (_currentGameState == GameStateEnum.WORLD_MAP ||
                    _currentGameState == GameStateEnum.PROSPECTING);
            }
        }

        private void SwitchToWorldMap()
        {
            EventsManager.SendEvent(_changeGameStateEvent.Set(GameStateEnum.WORLD_MAP));
        }

        private void SwitchToPlayerBase()
        {
            EventsManager.SendEvent(_changeGameStateEvent.Set(GameStateEnum.PLAYER_BASE));
        }

        private void ItemsButtonPressed()
        {
            // Closes whatever is open and shows the consumables screen with a fresh, empty
            // parameter object.
            EventsManager.SendEvent(new CloseAllAndOpenScreen().Set(ConsumablesScreen.AssetName, new ConsumablesScreenParamters(), -1));
        }

        private void QuestButtonPressed()
        {
            // The configured screens are closed before the quest screen opens; a null entry would
            // throw here, which IsAssetValid checks for.
            for (int i = 0; i < _questbookScreensToClose.Count; i++)
            {
                EventsManager.SendEvent(new CloseScreen().Set(_questbookScreensToClose[i].AssetName));
            }

            // A new daily quest query is sent only once the reset timer has reached zero or gone
            // below it.
            if (Systems.Get<QuestsSystem>().DailyQuestHandler.TimeUntilResetDailyQuest <= 0f)
            {
                EventsManager.SendEvent<SendQueryQuestEvent>();
            }

            // The daily mission query goes out on every press, whatever the timer says.
            EventsManager.SendEvent(new MissionsQueryEvent().Set(Com.Elroria.Millennium.Protobuf.Missions.MissionType.DAILY_MISSION));

            // Opened without closing other screens, unlike the items and game-menu buttons.
            EventsManager.SendEvent(new OpenScreen().Set(QuestScreen.AssetName, null, -1));
        }

        private void GameMenuButtonPressed()
        {
            EventsManager.SendEvent(new CloseAllAndOpenScreen().Set(GameMenuScreenAsset.AssetName, null, -1));
        }

        private void AllianceButtonPressed()
        {
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToAllianceScreen));
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            // This notification is the only place the stored game state changes; both dependent
            // visuals are then refreshed from it.
            _currentGameState = eventData.ActiveGameState;

            RefreshShadow();
            RefreshMainButtonIcon();
        }

        private void RefreshMainButtonIcon()
        {
            // The icon shows where a press would go right now, so it must be refreshed whenever
            // either deciding value changes.
            MainButton.As<ExpandingButton>().SetIcon(ShouldMainButtonOpenWorlMap
                ? _worldMapNavigationSprite : _playerBaseNavigationSprite);
        }

        private void RefreshShadow()
        {
            // Example: in WORLD_MAP with no screen open, the shadow is off; opening any screen, or
            // entering PROSPECTING, turns it on.
            _layoutInstance.SetSlotEnable(Shadow, _currentGameState == GameStateEnum.PROSPECTING || _screenIsOpened);
        }

        private void OnFirstScreenOpened(FirstScreenOpened eventData)
        {
            _screenIsOpened = true;

            RefreshShadow();
            RefreshMainButtonIcon();

            bool disableProspectingView = true;

            // The loop stops at the first asset name that matches the opened screen's WidgetId.
            for (int i = 0; i < ProspectingExceptionScreens.Count && disableProspectingView; i++)
            {
                if (eventData.WidgetId == ProspectingExceptionScreens[i].AssetName)
                {
                    disableProspectingView = false;
                }
            }

            if (disableProspectingView)
            {
                // This has an effect only while prospecting; it then requests WORLD_MAP.
                DisableProspectingView();
            }
        }

        private void OnLastScreenClosed(LastScreenClosed eventData)
        {
            _screenIsOpened = false;

            RefreshShadow();
            RefreshMainButtonIcon();
        }

        private void OnChangeHudFooterVisibilityEvent(ChangeHudFooterVisibilityEvent eventData)
        {
            Visible = eventData.IsVisible;
        }

        private void OnChangeGameStateEvent(ChangeGameStateEvent eventData)
        {
            // Only a real transition is reported to tracking; a request for the current state is
            // still rebroadcast below.
            if (_currentGameState != eventData.ActiveGameState)
            {
                GameStateTrackWritingSystem.ChangeGameStateFrom(_currentGameState, eventData.ActiveGameState);
            }

            // The rebroadcast reaches the GameStateChangedEvent overload above, which stores the
            // new state and refreshes the visuals.
            EventsManager.SendEvent(_gameStateChangedEvent.Set(eventData.ActiveGameState));
        }

        private void DisableProspectingView()
        {
            if (_currentGameState == GameStateEnum.PROSPECTING)
            {
                SwitchToWorldMap();
            }
        }

        public bool IsAssetValid()
        {
            // Fails validation when any entry of the close list is null, because
            // QuestButtonPressed reads AssetName from each one.
            return !CollectionUtils.HasAnyNullElement(_questbookScreensToClose);
        }
    }
}
