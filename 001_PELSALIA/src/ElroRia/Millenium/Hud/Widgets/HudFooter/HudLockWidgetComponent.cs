/*
 * Keeps a HUD footer slot widget locked while the player is in the player base with no screen open
 * and no tutorial running, until the prospecting system grants world map access in scenario 2.
 * Locked means the widget is non-interactable and a sliced image cover is shown over it.
 * Initialization disables the target and subscribes to world-map readiness. If access is not yet
 * granted, it also subscribes to game state, screen and tutorial events and to prospecting
 * updates, each of which re-evaluates the lock. The cover loads asynchronously beside the target,
 * and the prospecting update does the final unlock and unsubscribes everything.
 */
using System.Collections;
using PELSALIA.Millennium;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Prospecting;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Hud.Widgets.HudFooter {
    [RequireComponent(typeof(EventHandler))]
    public class HudLockWidgetComponent : MonoBehaviour, IWidgetComponent {
        [SerializeField, NotNull]
        private ImageWidget _tutorialCover = null!;

        [SerializeField, NotNull]
        private Sprite _sprite = null!;

        [SerializeField, NotNull]
        private ColorReference _color = null!;
        
        [SerializeField, NotNull]
        private SlotContentBehaviour _targetSlotToLock = null!;

        private ProspectingSystem _prospectingSystem = null!;

        /// <summary>
        /// Null until the cover asset finishes loading, and null again after the cover is
        /// destroyed; each visibility change checks it first.
        /// </summary>
        private Widget? _imageWidget = null!;
        private bool _screenIsOpened;
        /// <summary>
        /// Set by StartTutorialEvent and cleared by StartTutorialFadeToBlackEvent, not by
        /// TutorialEndedEvent.
        /// </summary>
        private bool _isTutorialRunning;
        private GameStateEnum _currentGameState;
        /// <summary>
        /// Stays false until the ReadySystem callback fires; every branch of
        /// UpdateLockWidgetVisibility requires it, so nothing changes before then.
        /// </summary>
        private bool _worldmapReady;

        /// <summary>
        /// Resolved from the slot on each access, so it follows whatever instance the slot
        /// currently holds.
        /// </summary>
        private Widget TargetWidget => _targetSlotToLock.GetSlotContent().contentInstance!;

        /// <summary>
        /// Condition under which the lock is applied; when it turns false the target is unlocked
        /// again.
        /// </summary>
        private bool ShouldMainButtonChangeStateToWorlMap => !_isTutorialRunning 
                                                           && !_screenIsOpened 
                                                           && _currentGameState == GameStateEnum.PLAYER_BASE;
        
        public void OnInitialized() {
            Widget targetWidget = TargetWidget!;

            // Disabled first so the slot cannot be used before world-map readiness and the state
            // checks have run.
            targetWidget.Interactable = false;

            _prospectingSystem = Systems.Get<ProspectingSystem>();

            Systems.Get<ReadySystem>().OnReady<WorldmapReadyComponent>(OnWorldmapReady);
            
            // When access is already granted no event listeners are added, and CleanUp then also
            // clears _prospectingSystem.
            bool tutorialCompleted = _prospectingSystem.CanAccessWorldMapInScenario2;
            if (!tutorialCompleted) {
                IGameStateTrackingSystem gameStateTrackingSystem = Systems.Get<IGameStateTrackingSystem>();
                // Seeds the state so the first evaluation does not wait for a state-change event.
                _currentGameState = gameStateTrackingSystem.GetCurrentGameState();
                
                EventsManager.AddListener<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEvent);

                EventsManager.AddListener<FirstScreenOpened>(OnFirstScreenOpened);
                EventsManager.AddListener<LastScreenClosed>(OnLastScreenClosed);

                EventsManager.AddListener<StartTutorialEvent>(OnStarTutorialEvent);
                EventsManager.AddListener<StartTutorialFadeToBlackEvent>(OnStartTutorialFadeToBlackEvent);
                EventsManager.AddListener<TutorialEndedEvent>(OnTutorialEndedEvent);
                
                // Polled through OnProspectingSystemUpdate, which performs the final unlock.
                _prospectingSystem.AddToUpdate (OnProspectingSystemUpdate);
            }
            else {
                CleanUp();
            }
            
            Transform parentTransform = targetWidget.transform.parent;
            
            // The cover is created under the target's parent, as its sibling.
            AssetProvider.GetWidget(_tutorialCover, new ImageParameters {
                                Sprite = _sprite,
                                Color = _color,
                                ImageType = Image.Type.Sliced,
                                FillCenter = true
                            }, parentTransform).Then(imageWidget => {
                                _imageWidget = imageWidget;
                            }, null).Then(_ => {
                                // Runs after the widget is stored, so the cover's first visibility
                                // matches the state already gathered.
                                UpdateLockWidgetVisibility();
                            });
        }

        private void OnTutorialEndedEvent(TutorialEndedEvent eventData) {
            // Evaluates now and again one frame later, so changes applied after this handler
            // within the same frame are also reflected.
            StartCoroutine(UpdateLockVisibilityDelated());
        }

        private IEnumerator UpdateLockVisibilityDelated() {
            UpdateLockWidgetVisibility();
            
            yield return null;
            
            UpdateLockWidgetVisibility();
        }

        private void OnStartTutorialFadeToBlackEvent(StartTutorialFadeToBlackEvent eventData) {
            _isTutorialRunning = false;
            
            UpdateLockWidgetVisibility();
        }

        private void OnStarTutorialEvent(StartTutorialEvent eventData) {
            _isTutorialRunning = true;
            
            UpdateLockWidgetVisibility();
        }

        private void OnLastScreenClosed(LastScreenClosed eventData) {
            _screenIsOpened = false;
            
            UpdateLockWidgetVisibility();
        }

        private void OnFirstScreenOpened(FirstScreenOpened eventData) {
            _screenIsOpened = true;
            
            UpdateLockWidgetVisibility();
        }

        private void OnGameStateActuallyChangedEvent(GameStateActuallyChangedEvent eventData) {
            _currentGameState = eventData.ActiveGameState;
            UpdateLockWidgetVisibility();
        }

        /// <summary>
        /// Three branches, all requiring the world map to be ready. In PLAYER_BASE with no screen
        /// or tutorial and the target interactable, it locks and shows the cover. Opening a screen
        /// makes the condition false, so the second branch unlocks and hides the cover. If the
        /// condition holds but the target is already locked, the third branch unlocks only once
        /// world map access is granted.
        /// </summary>
        private void UpdateLockWidgetVisibility(){
            Widget targetWidget = TargetWidget;
            

            if (ShouldMainButtonChangeStateToWorlMap && targetWidget.Interactable && _worldmapReady) {
                targetWidget.Interactable = false;

                if (_imageWidget) {
                    _imageWidget!.Visible = true;
                }
            }
            else if (!ShouldMainButtonChangeStateToWorlMap && !targetWidget.Interactable && _worldmapReady) {
                targetWidget.Interactable = true;

                if (_imageWidget) {
                    _imageWidget!.Visible = false;
                }
            }
            else if (ShouldMainButtonChangeStateToWorlMap && !targetWidget.Interactable && _worldmapReady) {
                // Transitional state. need to remove lock after conditions below.
                ProspectingSystem prospectingSystem = Systems.Get<ProspectingSystem>();
                // Reads access from a freshly fetched ProspectingSystem, since _prospectingSystem
                // is null after CleanUp.
                bool tutorialCompleted = prospectingSystem.CanAccessWorldMapInScenario2;
                
                if (tutorialCompleted) {
                    targetWidget.Interactable = true;
                    
                    if (_imageWidget) {
                        _imageWidget!.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing until access is granted and the world map is ready. Then it unlocks, drops
        /// the cover and unsubscribes, including from these updates, so it completes at most once.
        /// </summary>
        private void OnProspectingSystemUpdate() {
            bool tutorialCompleted = _prospectingSystem.CanAccessWorldMapInScenario2;
            if (!tutorialCompleted || !_worldmapReady) {
                return;
            }

            Widget? mainButtonWidget = TargetWidget;
            if (mainButtonWidget) {
                mainButtonWidget!.Interactable = true;
            }

            if (_imageWidget != null) {
                Destroy(_imageWidget!.gameObject);
                _imageWidget = null;
            }

            CleanUp();
        }

        private void OnWorldmapReady(WorldmapReadyComponent worldmap) {
            _worldmapReady = true;
            
            UpdateLockWidgetVisibility();
        }

        /// <summary>
        /// OnDispose and OnDestroy can both run; the null check in CleanUp keeps a second call from
        /// touching the prospecting system again.
        /// </summary>
        public void OnDispose() {
            ReadySystem readySystem = Systems.Get<ReadySystem>();
            readySystem.RemoveOnReady<WorldmapReadyComponent>(OnWorldmapReady);
            
            CleanUp();
        }

        private void OnDestroy() {
            ReadySystem readySystem = Systems.Get<ReadySystem>();
            // Guarded here, unlike in OnDispose, so destruction still proceeds when no ReadySystem
            // is returned.
            if (readySystem) {
                readySystem.RemoveOnReady<WorldmapReadyComponent>(OnWorldmapReady);
            }
            
            CleanUp();
        }

        /// <summary>
        /// Removes the prospecting update and all six event listeners; the event removals run even
        /// when they were never added, as on the access-granted path of OnInitialized.
        /// </summary>
        private void CleanUp() {
            if (_prospectingSystem != null) {
                _prospectingSystem.RemoveFromUpdate(OnProspectingSystemUpdate);
                _prospectingSystem = null;
            }
            
            EventsManager.RemoveListener<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEvent);
            
            EventsManager.RemoveListener<FirstScreenOpened>(OnFirstScreenOpened);
            EventsManager.RemoveListener<LastScreenClosed>(OnLastScreenClosed);
            
            EventsManager.RemoveListener<StartTutorialEvent>(OnStarTutorialEvent);
            EventsManager.RemoveListener<StartTutorialFadeToBlackEvent>(OnStartTutorialFadeToBlackEvent);
            EventsManager.RemoveListener<TutorialEndedEvent>(OnTutorialEndedEvent);
        }
    }
}
