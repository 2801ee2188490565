/*
 * Shows prospecting UI while the game state is PROSPECTING and removes it afterwards. When the
 * game enters that state, it loads a sliding panel widget asynchronously into a set parent
 * transform, or reuses one already loaded, and sends an open event for a second prospecting
 * widget. When the game leaves that state, the panel slides back before it is disposed and a close
 * event is sent. While the panel exists, info-box events slide it out when an info box spawns and
 * back in when one starts closing. Boolean flags stop the panel loading twice and stop the second
 * widget opening or closing twice.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.WorldMap.Widgets
{
    [RequireComponent(typeof(EventHandler))]
    public class ProspectingAccessContainer : MonoBehaviour
    {
        [Header("Prospecting prefabs to instantiate")]
        [SerializeField, NotNull]
        private AssetReference _prospectingPanelWidgetReference;

        [SerializeField, NotNull]
        private AssetReference _prospectingWidgetReference;

        [SerializeField, NotNull]
        private Transform _prospectingPanelWidgetTransform;
        
        [Header("Animations")]
        [SerializeField, NotNull]
        private Tweener _appearDisappearTweener;

        private CloseWidget _closeEvent = new CloseWidget();
        /// <summary>
        /// True while the panel is slid in, which decides whether leaving PROSPECTING must play the
        /// slide-out before disposing.
        /// </summary>
        private bool _isSlidingPanelCurrentlyShowing;
        /// <summary>
        /// Set while the asynchronous load is pending so that repeated PROSPECTING events do not
        /// start a second load; it is cleared on success, on rejection or when the result is
        /// discarded.
        /// </summary>
        private bool _isBuildingProspectingPanel;
        private Widget _prospectingPanelWidget;
        private bool _isProspectingWidgetShowing;
        private IGameStateTrackingSystem _gameStateTrackingSystem;
        
        private void Awake()
        {
            _gameStateTrackingSystem = Systems.Get<IGameStateTrackingSystem>();
            AddListeners();
        }

        private void OnDestroy()
        {
            RemoveListeners();
        }

        private void AddListeners()
        {
            this.Listeners()
                .Add<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEvent)
                .Add<InfoBoxStartedClosingEvent>(OnInfoBoxStartedClosingEvent)
                .Add<InfoBoxSpawnEvent>(OnInfoBoxSpawnEvent);
        }

        private void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnInfoBoxStartedClosingEvent(InfoBoxStartedClosingEvent eventData)
        {
            if (_prospectingPanelWidget != null)
            {
                _appearDisappearTweener.Play();
                _isSlidingPanelCurrentlyShowing = true;
            }
        }

        private void OnInfoBoxSpawnEvent(InfoBoxSpawnEvent eventData)
        {
            if (_prospectingPanelWidget != null)
            {
                _appearDisappearTweener.ResumeBackward();
                _isSlidingPanelCurrentlyShowing = false;
            }
        }

        private void OnGameStateActuallyChangedEvent(GameStateActuallyChangedEvent eventData)
        {
            if (eventData.ActiveGameState == GameStateEnum.PROSPECTING)
            {
                if (!_isBuildingProspectingPanel)
                {
                    if (_prospectingPanelWidget != null)
                    {
                        // An existing panel goes back through the load callback so that it replays
                        // the slide-in.
                        OnProspectingPanelLoaded(_prospectingPanelWidget);
                    }
                    else
                    {
                        _isBuildingProspectingPanel = true;
                        // On rejection only the loading flag is cleared, so the next switch into
                        // PROSPECTING can retry the load.
                        AssetProvider.GetWidget(_prospectingPanelWidgetReference.AssetName, null, _prospectingPanelWidgetTransform).Then(OnProspectingPanelLoaded, exception => { _isBuildingProspectingPanel = false; });    
                    }
                }

                if (!_isProspectingWidgetShowing)
                {
                    EventsManager.SendEvent(new OpenWidget().Set(_prospectingWidgetReference.AssetName));
                    _isProspectingWidgetShowing = true;
                }
            }
            else if (eventData.PreviousGameState == GameStateEnum.PROSPECTING)
            {
                if (_prospectingPanelWidget != null)
                {
                    if (_isSlidingPanelCurrentlyShowing)
                    {
                        // Disposal is handed to the reverse tween instead of running at once, so
                        // the panel can slide out first.
                        _appearDisappearTweener.ResumeBackward(DisposeProspectingPanelWidget);
                        _isSlidingPanelCurrentlyShowing = false;
                    }
                    else
                    {
                        DisposeProspectingPanelWidget();
                    }
                }
                
                if (_isProspectingWidgetShowing)
                {
                    // One CloseWidget instance is reused for every close, while each open builds a
                    // new OpenWidget.
                    EventsManager.SendEvent(_closeEvent.Set(_prospectingWidgetReference.AssetName));
                    _isProspectingWidgetShowing = false;
                }
            }
        }

        private void DisposeProspectingPanelWidget()
        {
            DisposeProspectingPanelWidget(_prospectingPanelWidget);
            // Clearing the field lets the next PROSPECTING entry load a fresh panel.
            _prospectingPanelWidget = null;
        }

        private void DisposeProspectingPanelWidget(Widget prospectingPanelWidget)
        {
            if (prospectingPanelWidget != null)
            {
                prospectingPanelWidget.Dispose();
                _isSlidingPanelCurrentlyShowing = false;
            }
        }

        private void OnProspectingPanelLoaded(Widget prospectingPanelWidget)
        {
            // The state may have changed, or this object may have been destroyed, while the load
            // was pending; Unity's overloaded null check catches a destroyed gameObject, and in
            // either case the freshly loaded widget is disposed instead of kept.
            if (_gameStateTrackingSystem.GetCurrentGameState() == GameStateEnum.PROSPECTING && gameObject != null)
            {
                _prospectingPanelWidget = prospectingPanelWidget;
                _appearDisappearTweener.Play();
                _isBuildingProspectingPanel = false;
                _isSlidingPanelCurrentlyShowing = true;
            }
            else
            {
                DisposeProspectingPanelWidget(prospectingPanelWidget);
                _prospectingPanelWidget = null;
                _isBuildingProspectingPanel = false;
            }
        }
    }
}
