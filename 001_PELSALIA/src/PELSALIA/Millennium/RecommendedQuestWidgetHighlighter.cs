/*
 * Shows and hides a highlight on the HUD recommended quest while the player's base level is at or
 * below a configured limit. After a StartTutorialEvent, showing the highlight also shows a hint
 * bubble. The highlight widget is taken from the HUD in OnInitialized and dropped in OnDispose.
 * Until then, showing and hiding do nothing. Quest, task, animation and guide events funnel into
 * ScheduleHighlightRecommendedQuest. It shows the highlight only in the STRAIGHTEN_UP game state
 * when the first recommended quest has no active task.
 */
using PELSALIA.Millennium.Events;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Widgets;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// This tweener animates the highlight graphic's color; OnInitialized points it at the
    /// highlight image.
    /// </summary>
    [RequireComponent(typeof(MoonshotsShared.GraphicColorTweener))]
    public class RecommendedQuestWidgetHighlighter : MonoBehaviour, IWidgetComponent, IValidateAssetCallbackReceiver
    {
        /// <summary>
        /// Compared with &lt;=, so a value of 5 keeps the highlighter working through level 5 and
        /// shuts it down at level 6.
        /// </summary>
        [SerializeField, Tooltip("Will display the highlight until player is higher than given level")]
        int _displayHighlightUntilPlayerLevel;

        [Header("Highlighter")]

        [SerializeField]
        private HudRecommendedQuest _hudRecommendedQuest;

        [SerializeField]
        MoonshotsShared.GraphicColorTweener _highlightAppearTweener;

        [Header("Highlight attributes")]

        [SerializeField]
        LocalizationKey _firstTimeLocalizationKey;

        [SerializeField]
        TutorialHint.HorizontalAlign _horizontalAlign;

        [SerializeField]
        TutorialHint.VerticalAlign _verticalAlign;

        [SerializeField]
        TutorialHint _tutorialHintPrefab;

        /// <summary>
        /// The first flag is set once a hint has spawned. The second is turned on by
        /// StartTutorialEvent and decides whether showing the highlight also spawns the hint.
        /// </summary>
        private bool _hasTextBeenDisplayedOnce = false;
        private bool _shouldDisplayLocalizationKey = false;

        /// <summary>
        /// Cleared by the disable event and set again by the enable event; while false,
        /// ShowHighlight does nothing.
        /// </summary>
        bool _shouldHighlightWhenAppears = true;

        private MillenniumStatsSystem _statsSystem;
        private QuestsSystem _questSystem;

        /// <summary>
        /// Null before OnInitialized and after OnDispose; the show and hide paths check it before
        /// acting.
        /// </summary>
        private Widget _highlightWidget;
        /// <summary>
        /// At most one hint is kept, because a newly spawned hint disposes the previous one.
        /// </summary>
        private Widget _tutorialHintInstance;

        private GameStateTrackingSystem _gameStateTrackingSystem;

        /// <summary>
        /// Set by OnApplicationQuit; only the guide-finished handler reads it.
        /// </summary>
        bool _applicationIsQuitting;

        void Awake()
        {
            // Listeners stay registered from Awake to OnDestroy, whether or not the component is
            // enabled.
            AddListeners();

            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            _questSystem = Systems.Get<QuestsSystem>();
            _gameStateTrackingSystem = Systems.Get<GameStateTrackingSystem>();
        }

        void OnDestroy()
        {
            RemoveListeners();
        }

        private void AddListeners()
        {
            this.Listeners()
                .Add<EnableRecommendedQuestHighlighterEvent>(OnEnableRecommendedQuestHighlighterEventReceived)
                .Add<DisableRecommendedQuestHighlighterEvent>(OnDisableRecommendedQuestHighlighterEventReceived)
                .Add<ShowRecommendedQuestAnimationFinishedEvent>(OnShowRecommendedQuestAnimationFinishedEventReceived)
                .Add<ShowRecommendedQuestAnimationStartedEvent>(OnShowRecommendedQuestAnimationStartedEventReceived)
                .Add<StartTutorialEvent>(OnStartTutorialEventReceived)
                .Add<GuideFinishedEvent>(OnGuideFinishedEventReceived)
                .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEventReceived)
                .Add<ActiveTaskCompletedEvent>(OnActiveTaskCompletedEventReceived)
                .Add<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEventReceived);
        }

        private void RemoveListeners()
        {
            this.Listeners()
                .Remove<EnableRecommendedQuestHighlighterEvent>(OnEnableRecommendedQuestHighlighterEventReceived)
                .Remove<DisableRecommendedQuestHighlighterEvent>(OnDisableRecommendedQuestHighlighterEventReceived)
                .Remove<ShowRecommendedQuestAnimationFinishedEvent>(OnShowRecommendedQuestAnimationFinishedEventReceived)
                .Remove<ShowRecommendedQuestAnimationStartedEvent>(OnShowRecommendedQuestAnimationStartedEventReceived)
                .Remove<StartTutorialEvent>(OnStartTutorialEventReceived)
                .Remove<GuideFinishedEvent>(OnGuideFinishedEventReceived)
                .Remove<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEventReceived)
                .Remove<ActiveTaskCompletedEvent>(OnActiveTaskCompletedEventReceived)
                .Remove<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEventReceived);
        }

        private void OnGameStateActuallyChangedEventReceived(GameStateActuallyChangedEvent eventData)
        {
            //If user was in straighten up state and now is not, hide the highlight
            if (eventData.PreviousGameState == GameState.STRAIGHTEN_UP && _highlightWidget != null && _highlightWidget.Visible)
            {
                HideHighlight();
            }
        }

        private void OnActiveTaskCompletedEventReceived(ActiveTaskCompletedEvent eventData)
        {
            ScheduleHighlightRecommendedQuest();
        }

        private void OnActiveTaskUpdatedEventReceived(ActiveTaskUpdatedEvent eventData)
        {
            ScheduleHighlightRecommendedQuest();
        }

        private void OnShowRecommendedQuestAnimationStartedEventReceived(ShowRecommendedQuestAnimationStartedEvent eventData)
        {
            HideHighlight();
        }

        private void OnGuideFinishedEventReceived(GuideFinishedEvent eventData)
        {
            //We dont want to update the highlight or the label when application is quitting/shuttingdown scene or be displaying the new slots
            if (_applicationIsQuitting)
            {
                return;
            }

            ScheduleHighlightRecommendedQuest();
        }

        private void OnStartTutorialEventReceived(StartTutorialEvent eventData)
        {
            // Unsubscribes itself, so only the first StartTutorialEvent turns the hint flag on.
            // Only the disable event turns it off again, and only once the hint has been shown.
            this.Listeners().Remove<StartTutorialEvent>(OnStartTutorialEventReceived);
            _shouldDisplayLocalizationKey = true;
        }

        private void OnShowRecommendedQuestAnimationFinishedEventReceived(ShowRecommendedQuestAnimationFinishedEvent eventData)
        {
            ScheduleHighlightRecommendedQuest();
        }

        /// <summary>
        /// Example: with the limit at 5, a level 3 player in STRAIGHTEN_UP whose recommended quest
        /// has no active task gets the highlight. Any other state, or a running task, hides it. A
        /// level 6 player has it hidden and the component stops listening.
        /// </summary>
        private void ScheduleHighlightRecommendedQuest()
        {
            //If user is lower or equal to the level that this component is used for then we should highlight/update
            //  the state of the highlighter
            if (_statsSystem.StatsHelper.GetCurrentBaseLevel() <= _displayHighlightUntilPlayerLevel)
            {
                //Update highlight of the widget
                if (_gameStateTrackingSystem.GetCurrentGameState() == GameState.STRAIGHTEN_UP && !IsTaskForCurrentQuestRunning())
                {
                    ShowHighlight();
                }
                else
                {
                    HideHighlight();
                }
            }
            else
            {
                //User is higher than level used to be highlighted, here we should just ensure of not changing labels and
                //  deactivate the highligher
                HideHighlight();
                // With every listener removed, not even an enable event reaches this component
                // again, so the highlight stays off for the rest of its life.
                RemoveListeners();
            }
        }

        private void OnDisableRecommendedQuestHighlighterEventReceived(DisableRecommendedQuestHighlighterEvent eventData)
        {
            _shouldHighlightWhenAppears = false;

            // At this point the highlighter wont update the label. Usualy this event is received when there is a dialog opened
            //  that corresponds to the level the user is, since the highlight wont be updated, no need to set the flag for displaying the
            //  label, so we set it only if it already has been displayed once since player is at the level that requires it
            if(_hasTextBeenDisplayedOnce)
            {
                _shouldDisplayLocalizationKey = false;
            }
            
            HideHighlight();
        }

        private void HideHighlight()
        {
            if (_highlightWidget != null)
            {
                // Stops any running appear animation before the widget is hidden.
                _highlightAppearTweener.Stop();
                _highlightWidget.Visible = false;
                if(_tutorialHintInstance != null)
                {
                    // A visible hint is removed together with the highlight.
                    _tutorialHintInstance.Dispose();
                    _tutorialHintInstance = null;
                }
            }
        }

        private void ShowHighlight()
        {
            // Needs an initialized widget, no pending disable event, and no active task for the
            // first recommended quest.
            if (_highlightWidget != null && _shouldHighlightWhenAppears && !IsTaskForCurrentQuestRunning())
            {
                _highlightWidget.Visible = true;

                // Stays null unless the hint flag is on, so the tweener plays without a follow-up.
                System.Action callback = null;

                if(_shouldDisplayLocalizationKey)
                {
                    //If there isnt a quest task running and the highlighter is meant to be visible and display it means we can display the tutorial
                    //  hint since this means the user is in STRAIGHTEN UP state
                    callback = () => {
                        // The offset is always zero, so the hint sits exactly on its chosen
                        // anchor.
                        float yOffset = 0;
                        var hintParameters =
                            new TutorialHintParameters()
                                .Set(_firstTimeLocalizationKey)
                                .SetHintHorizontalAlign(_horizontalAlign)
                                .SetHintVerticalAlign(_verticalAlign);
                        DisplayHintOnUiElement(_highlightWidget.transform, hintParameters, yOffset);
                        _hasTextBeenDisplayedOnce = true;
                    };
                }

                // The callback goes to the tweener, so the hint is spawned from there rather than
                // right away.
                _highlightAppearTweener.Play(callback);
            }
        }

        private bool IsTaskForCurrentQuestRunning()
        {
            // A value of -1 means there is no recommended quest, which counts as no task running.
            int questId = _questSystem.BaseQuestHandler.GetFirstRecommendedQuestLevelWodId();

            if (questId != -1)
            {
                ITask task = _questSystem.BaseQuestHandler.GetActiveTaskForQuest(questId);
                return task != null;
            }
            else
            {
                return false;
            }
        }

        private void DisplayHintOnUiElement(Transform rectTransform, TutorialHintParameters hintParameters, float yOffset)
        {
            // Asynchronous: the previous hint is disposed only when the new widget arrives. The
            // new hint is then anchored to its parent, the highlight.
            AssetProvider.GetWidget(_tutorialHintPrefab.Id, hintParameters, rectTransform)
            .Then(widget =>
            {
                if (_tutorialHintInstance != null)
                {
                    _tutorialHintInstance.Dispose();
                }
                _tutorialHintInstance = widget;
                RectTransform widgetRect = widget.GetComponent<RectTransform>();
                // Example: VerticalAlign.Top anchors the hint at (0.5, 1), the top center of the
                // highlight; any other value anchors it at (0.5, 0), the bottom center.
                int anchorValue = (hintParameters.HintVerticalAlign == TutorialHint.VerticalAlign.Top) ? 1 : 0;
                widgetRect.anchorMin = new Vector2(0.5f, anchorValue);
                widgetRect.anchorMax = new Vector2(0.5f, anchorValue);
                widgetRect.anchoredPosition = new Vector2(0f, yOffset);
            });
        }

        void OnEnableRecommendedQuestHighlighterEventReceived(EnableRecommendedQuestHighlighterEvent eventData)
        {
            _shouldHighlightWhenAppears = true;
        }

        public bool IsAssetValid()
        {
            // Validation passes only when the localization key, the HUD highlight widget and the
            // tweener are all assigned.
            return _firstTimeLocalizationKey != null 
            && _hudRecommendedQuest.WidgetHighlight != null && _highlightAppearTweener != null;
        }

        public void OnInitialized()
        {
            // From here on, the show and hide paths act on this widget, and the tweener colors its
            // image.
            ImageWidget highlightWidget = _hudRecommendedQuest.WidgetHighlight.As<ImageWidget>();
            _highlightWidget = highlightWidget;
            _highlightAppearTweener.Graphic = highlightWidget.GetImage();
        }

        public void OnDispose()
        {
            // Show and hide do nothing again until OnInitialized runs.
            _highlightWidget = null;
            _highlightAppearTweener.Graphic = null;
        }

        public void OnApplicationQuit()
        {
            // Unity calls this on quit; nothing resets the flag afterwards.
            _applicationIsQuitting = true;
        }
    }
}
