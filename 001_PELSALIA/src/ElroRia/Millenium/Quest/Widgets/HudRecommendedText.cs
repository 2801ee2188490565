/*
 * Shows the current recommended quest's description and progress in a HUD panel, switches the
 * description with a guidance hint on a timer, and runs a quest-complete animation chain.
 * InitializeData gets the quest handler, creates the tick handler and spawns every slot.
 * OnInitialized fills the texts, hides the completed-state elements, registers the spawned
 * graphics with the tweeners and starts the looping glow. Quest update events refresh the list and
 * text. Play chains tweens through ShowHideText, SlideOut, ChangeColorToDefault and SlideIn, and
 * _startedAnimation blocks re-entry until SlideIn's final callback clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class HudRecommendedText : Widget<HudRecommendedTextParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent CompletedIcon;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Border;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Effect;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent IncentivizedEffect;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Background;

        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent ArrowSwipeButton;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Progress;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent CenteredText;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;

        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent GoToAction;

        [SerializeField]
        private LocalizationKey _recommendedGuidanceHint;
        private WaitForSeconds _waitForSeconds;
        /// <summary>
        /// Created on first use from _showQuestOnWorldmapDuration and then reused, so a later
        /// change to that field has no effect once it exists.
        /// </summary>
        private WaitForSeconds WaitForSeconds => _waitForSeconds ?? (_waitForSeconds = new WaitForSeconds(_showQuestOnWorldmapDuration));

        [SerializeField]
        private PELSALIA.MoonshotsShared.PlayableSequence _questCompletePlayableSequence;

        [SerializeField]
        private PELSALIA.MoonshotsShared.PlayableGroup _questColorGroup;

        [SerializeField]
        private PELSALIA.MoonshotsShared.ImagesColorTweener _colorCompletedQuestBorder;

        [SerializeField]
        private PELSALIA.MoonshotsShared.ImagesColorTweener _colorCompletedQuestBackground;

        [SerializeField]
        private PELSALIA.MoonshotsShared.ImageColorTweener _completedQuestEffect;

        [SerializeField]
        private PELSALIA.MoonshotsShared.GraphicColorsTweener _completedQuestTextsChange;

        [SerializeField]
        private PELSALIA.MoonshotsShared.GraphicColorsTweener _completedQuestTextChangeFadeIn;

        [SerializeField]
        private PELSALIA.MoonshotsShared.RectTransformPositionTweener _moveCompletedQuestIcon;

        [SerializeField]
        private PELSALIA.MoonshotsShared.RectTransformPositionTweener _slideOut;

        [SerializeField]
        private float _showQuestOnWorldmapDuration = 2.0f;

        [SerializeField]
        private PELSALIA.MoonshotsShared.RectTransformPositionTweener _permanentIncentivizeGlowEffect;

        /// <summary>
        /// False shows the description and progress labels; true shows the completed icon, centered
        /// text and arrow button. Only ToggleCompleteQuestState flips it.
        /// </summary>
        private bool _isCompletedTextVisible;

        private List<int> _recommendedList = new List<int>();
        private bool _isQuestCompleted;
        /// <summary>
        /// True from Play until the end of SlideIn; while set, Play, PlaySlideInAnimation,
        /// PlayCompleteFromWorldmap and the glow restart do nothing.
        /// </summary>
        private bool _startedAnimation;
        private QuestsSystem _questsSystem;
        private QuestBaseQuestHandler _baseQuestHandler;
        /// <summary>
        /// Keeps the last valid recommended id: UpdateRecommendedId leaves it unchanged on -1 and
        /// UpdateText falls back to it. It is 0 until the first update.
        /// </summary>
        private int _currentRecommendedId;
        private UpdatesSystem _coroutiner;
        /// <summary>
        /// Set by PlayCompleteFromWorldmap and read when SlideIn finishes to decide between a
        /// delayed slide-out and the finished event.
        /// </summary>
        private bool _slideOutOnCompleteAll;
        private Action _fadeOutQuestBookButton;
        private PELSALIA.Millennium.GameStateEnum _currentGameState;
        private bool _descriptionToggle;
        /// <summary>
        /// True while the hint is displayed, so the next switch restores the quest description;
        /// false while the description is displayed.
        /// </summary>
        private bool _showSecondaryTextNext;
        private UpdateHandler _updateHandler;
        /// <summary>
        /// Counts ToggleDescriptionText calls since the last switch between description and hint.
        /// </summary>
        private int _desriptionToggleTime;

        protected override IPromise InitializeData()
        {
            _questsSystem = Systems.Get<QuestsSystem>();
            _baseQuestHandler = _questsSystem.BaseQuestHandler;

            // Calls ToggleDescriptionText repeatedly; it is started in AddListeners and stopped in
            // RemoveListeners and for the duration of Play.
            _updateHandler = this.CreateUpdateHandler(ToggleDescriptionText, 1);
            // Parameters are set before the sequence below spawns the images with them.
            SetupImageParameters();

            GoToAction.Parameters.Action = OnGoToAction;

            // Spawns the slots one after another. OnInitialized and AddGraphicsToTweener call
            // As<...>() on these slots, which relies on them having been spawned here.
            return Promise.Sequence(
                () => SpawnContentInLayout(CompletedIcon, CompletedIcon.Parameters),
                () => SpawnContentInLayout(Effect, Effect.Parameters),
                () => SpawnContentInLayout(Border, Border.Parameters),
                () => SpawnContentInLayout(CenteredText, CenteredText.Parameters),
                () => SpawnContentInLayout(Background, Background.Parameters),
                () => SpawnContentInLayout(GoToAction, GoToAction.Parameters),
                () => SpawnContentInLayout(IncentivizedEffect, IncentivizedEffect.Parameters),
                () => SpawnContentInLayout(ArrowSwipeButton, ArrowSwipeButton.Parameters),
                () => SpawnContentInLayout(Progress, Progress.Parameters),
                () => SpawnContentInLayout(Description, Description.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            UpdateQuestValues();

            CenteredText.As<LabelWidget>().Visible = false;
            CompletedIcon.As<ImageWidget>().Visible = false;
            // _isCompletedTextVisible is false at this point, so the arrow starts hidden.
            ArrowSwipeButton.As<ExpandingButton>().Visible = _isCompletedTextVisible;

            AddGraphicsToTweener();

            // Must be assigned before PlayIncentivizedEffect, whose completion callback starts
            // coroutines on it.
            _coroutiner = Systems.Get<UpdatesSystem>();
            PlayIncentivizedEffect();
        }

        private void PlayIncentivizedEffect()
        {
            // Loops the glow: each time it finishes, unless a completion animation is running, a
            // coroutine waits one frame and plays it again. Play stops it and SlideIn restarts it.
            _permanentIncentivizeGlowEffect.Play(() =>
            {
                if (!_startedAnimation)
                {
                    _coroutiner.StartCoroutine(StartPlayIncentivizedEffectAgain());
                }
            });
            _coroutiner.StopCoroutine(StartPlayIncentivizedEffectAgain());
        }

        private IEnumerator StartPlayIncentivizedEffectAgain()
        {
            // Waiting a frame makes the replay start on the next frame rather than inside the
            // tweener's own completion callback.
            yield return null;
            PlayIncentivizedEffect();
        }

        private void SetupImageParameters()
        {
            Border.Parameters.FillCenter = true;
            Border.Parameters.ImageType = Image.Type.Sliced;
            Background.Parameters.FillCenter = true;
            Background.Parameters.ImageType = Image.Type.Sliced;
            Effect.Parameters.FillCenter = true;
            Effect.Parameters.ImageType = Image.Type.Sliced;
        }

        private void AddGraphicsToTweener()
        {
            // Needs the spawned widgets. Both text tweeners get the same three labels: the first
            // runs before the state swap and the fade-in after it.
            _colorCompletedQuestBorder.AddImage(Border.As<ImageWidget>().GetImage());
            _colorCompletedQuestBackground.AddImage(Background.As<ImageWidget>().GetImage());

            _completedQuestTextsChange.Graphics.Add(Description.As<LabelWidget>().GetTextComponent());
            _completedQuestTextsChange.Graphics.Add(Progress.As<LabelWidget>().GetTextComponent());
            _completedQuestTextsChange.Graphics.Add(CenteredText.As<LabelWidget>().GetTextComponent());
            _completedQuestTextChangeFadeIn.Graphics.Add(CenteredText.As<LabelWidget>().GetTextComponent());
            _completedQuestTextChangeFadeIn.Graphics.Add(Description.As<LabelWidget>().GetTextComponent());
            _completedQuestTextChangeFadeIn.Graphics.Add(Progress.As<LabelWidget>().GetTextComponent());
            _moveCompletedQuestIcon.SetRectTransform((RectTransform)CompletedIcon.As<ImageWidget>().gameObject.transform);

            _completedQuestEffect.SetImage(Effect.As<ImageWidget>().GetImage());

            _permanentIncentivizeGlowEffect.SetRectTransform((RectTransform)IncentivizedEffect.As<ImageWidget>().gameObject.transform);
        }

        private void OnGoToAction()
        {
            // The first recommended entry is the quest that guidance is requested for; an empty
            // list sends nothing.
            if (_recommendedList.Count > 0)
            {
                int recommendedQuestWodLevelId = _recommendedList[0];
                EventsManager.SendEvent(new PELSALIA.Millennium.GuideQuestEvent().Set(
                                            recommendedQuestWodLevelId, PELSALIA.Millennium.GuideQuestEvent.GuidanceType.StepByStep));
            }
        }

        private void OnQuestsUpdatedEvent(QuestsUpdatedEvent eventData)
        {
            UpdateQuestValues();
        }

        private void OnGameStateChangedEvent(PELSALIA.Millennium.GameStateChangedEvent eventData)
        {
            this._currentGameState = eventData.ActiveGameState;
        }

        private void UpdateQuestValues()
        {
            _recommendedList = _baseQuestHandler.GetRecommendedQuestList();
            // Completion is checked for the id shown so far, before it is updated. While that
            // quest is completed, id and text stay as they are, so the finished quest stays
            // displayed until Play's chain calls UpdateRecommendedId.
            _isQuestCompleted = _baseQuestHandler.IsQuestCompleted(_currentRecommendedId);

            if (!_isQuestCompleted)
            {
                UpdateRecommendedId();
                UpdateText(_currentRecommendedId);
            }
        }

        void UpdateRecommendedId()
        {
            var firstRecommendedQuestLevelWodId = _baseQuestHandler.GetFirstRecommendedQuestLevelWodId();
            // -1 means no recommended quest, and the previous id is kept.
            if (firstRecommendedQuestLevelWodId != -1)
            {
                _currentRecommendedId = firstRecommendedQuestLevelWodId;
            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<QuestsUpdatedEvent>(OnQuestsUpdatedEvent).
               Add<PELSALIA.Millennium.GameStateChangedEvent>(OnGameStateChangedEvent).
               Add<LanguageChangedEvent>(OnLanguageChanged);
            // Ticking starts together with the listeners, and RemoveListeners stops both.
            _updateHandler.StartUpdate(0);
        }

        /// <summary>
        /// Rewrites the Description label, and Progress through UpdateText, so the displayed text
        /// follows the new language.
        /// </summary>
        private void OnLanguageChanged(LanguageChangedEvent eventData)
        {
            if (!_showSecondaryTextNext)
            {
                Description.As<LabelWidget>().SetText(_recommendedGuidanceHint.Key);
            }
            else
            {
                UpdateText(_baseQuestHandler.GetFirstRecommendedQuestLevelWodId());
            }
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
            _updateHandler.StopUpdate();
        }

        private void ToggleCompleteQuestState()
        {
            // Called twice per completion chain, in ShowHideText and in SlideIn, so the panel
            // returns to the description state at the end.
            _isCompletedTextVisible = !_isCompletedTextVisible;

            Description.As<LabelWidget>().Visible = !_isCompletedTextVisible;
            Progress.As<LabelWidget>().Visible = !_isCompletedTextVisible;

            CompletedIcon.As<ImageWidget>().Visible = _isCompletedTextVisible;
            CenteredText.As<LabelWidget>().Visible = _isCompletedTextVisible;
            ArrowSwipeButton.As<ExpandingButton>().Visible = _isCompletedTextVisible;
        }

        public void ToggleDescriptionText()
        {
            // Durations are read on every tick, so changes from the handler apply immediately.
            int hintDuration = _baseQuestHandler.GetRecommendedQuestHintDuration();
            int descriptionDuration = _baseQuestHandler.GetRecommendedQuestDescriptionDuration();
            _desriptionToggleTime++;
            // Example: description duration 5, hint duration 3. With the description displayed,
            // the fifth tick switches to the hint and resets the count, and three ticks later it
            // switches back. If ShouldRecommendedQuestTextToggle is false, the count keeps rising
            // and the switch happens on the first tick it allows.
            _descriptionToggle = _showSecondaryTextNext
                ? _desriptionToggleTime >= hintDuration
                : _desriptionToggleTime >= descriptionDuration;

            LabelWidget label = Description.As<LabelWidget>();

            if (label != null && _descriptionToggle && _baseQuestHandler.ShouldRecommendedQuestTextToggle())
            {
                if (!_showSecondaryTextNext)
                {
                    label.SetText(_recommendedGuidanceHint.Key);
                }
                else
                {
                    UpdateText(_baseQuestHandler.GetFirstRecommendedQuestLevelWodId());
                }

                // Progress is hidden while the hint is displayed and shown again with the
                // description.
                Progress.As<LabelWidget>().Visible = _showSecondaryTextNext;
                _showSecondaryTextNext = !_showSecondaryTextNext;
                _desriptionToggleTime = 0;
            }
        }

        private void UpdateText(int recommendedId)
        {
            // -1 (no recommended quest open) shows the last recommended quest again.
            if (recommendedId == -1)
            {
                recommendedId = _currentRecommendedId;
            }
            // Example: condition 10 and progress 4 give GetLocalizedAmountText(id, 4, 10) for the
            // Progress label.
            int conditionValue = _baseQuestHandler.GetBaseQuestConditionValue(recommendedId);
            int currentAmount = _baseQuestHandler.GetBaseQuestCurrentProgress(recommendedId);

            var progressHint = _questsSystem.GetLocalizedAmountText(recommendedId, currentAmount, conditionValue);
            var description = _baseQuestHandler.GetLocalizedQuestDescription(recommendedId);
            Progress.As<LabelWidget>().SetText(progressHint);
            Description.As<LabelWidget>().SetText(description);
        }

        /// <summary>
        /// Stores the callback and flag, then slides the panel in and starts Play. If a chain is
        /// already running, only the stored values change, and they take effect when that chain
        /// ends.
        /// </summary>
        public void PlayCompleteFromWorldmap(Action fadeOutQuestBookButton)
        {
            _slideOutOnCompleteAll = true;
            _fadeOutQuestBookButton = fadeOutQuestBookButton;
            if (!_startedAnimation)
            {
                _slideOut.PlayBackward(Play);
            }
        }

        public void PlaySlideInAnimation(Action onComplete = null)
        {
            if (!_startedAnimation)
            {
                if (onComplete == null)
                {
                    _slideOut.PlayBackward(null);
                }
                else
                {
                    _slideOut.PlayBackward(onComplete);
                }
            }
        }

        /// <summary>
        /// The context menu entry lets the chain be started from the inspector. The text is
        /// refreshed to the finished quest, and ticking, glow and the button are stopped so nothing
        /// changes mid-animation. The two tweens run in parallel: the text fade leads to
        /// ShowHideText and the color group leads to SlideOut.
        /// </summary>
        [ContextMenu("Play")]
        public void Play()
        {
            if (!_startedAnimation)
            {
                UpdateText(_currentRecommendedId);
                _updateHandler.StopUpdate();
                _permanentIncentivizeGlowEffect.Stop();

                GoToAction.As<ExpandingButton>().Interactable = false;
                IncentivizedEffect.As<ImageWidget>().Visible = false;

                _startedAnimation = true;
                _completedQuestTextsChange.Play(ShowHideText);
                _questColorGroup.Play(SlideOut);
            }
        }

        private void ShowHideText()
        {
            ToggleCompleteQuestState();
            // The completed state is now showing, so the next quest is loaded behind it and then
            // faded in.
            UpdateRecommendedId();
            UpdateText(_currentRecommendedId);
            _completedQuestTextChangeFadeIn.Play(null);
        }

        private void SlideOut()
        {
            // Runs after the color group finishes, playing the complete sequence before the colors
            // are reversed.
            _questCompletePlayableSequence.Play(ChangeColorToDefault);
        }

        private void ChangeColorToDefault()
        {
            // Reverses the color group, then slides the panel back in.
            _questColorGroup.PlayBackward(SlideIn);
        }

        private void SlideIn()
        {
            // Returns to the description state and moves the completed icon back.
            ToggleCompleteQuestState();
            _moveCompletedQuestIcon.PlayBackward(null);
            _slideOut.PlayBackward(() =>
            {
                // Once the slide finishes, the widget is reset for the next quest, and the toggle
                // cycle restarts with the description for its full duration.
                UpdateRecommendedId();
                UpdateText(_currentRecommendedId);
                _startedAnimation = false;

                GoToAction.As<ExpandingButton>().Interactable = true;
                IncentivizedEffect.As<ImageWidget>().Visible = true;

                PlayIncentivizedEffect();
                _showSecondaryTextNext = _descriptionToggle = false;
                _desriptionToggleTime = 0;
                _updateHandler.StartUpdate(0);

                // After a world-map completion, the panel slides out again when the game is not on
                // the world map; otherwise the finished event is sent. The flag is cleared only in
                // the first branch.
                if (_slideOutOnCompleteAll && _currentGameState != PELSALIA.Millennium.GameStateEnum.WORLD_MAP)
                {
                    _coroutiner.StartCoroutine(SlideOutAgain());
                    _coroutiner.StopCoroutine(SlideOutAgain());
                    _slideOutOnCompleteAll = false;
                }
                else
                {
                    EventsManager.SendEvent<PELSALIA.Millennium.ShowRecommendedQuestAnimationFinishedEvent>(null);
                }
            });
        }

        private IEnumerator SlideOutAgain()
        {
            // Waits _showQuestOnWorldmapDuration (2 seconds by default). The game state is checked
            // again because it can change during the wait. The callback is called once and then
            // cleared.
            yield return WaitForSeconds;
            if (_currentGameState != PELSALIA.Millennium.GameStateEnum.WORLD_MAP)
            {
                _slideOut.Play(() =>
                {
                    _fadeOutQuestBookButton();
                    _fadeOutQuestBookButton = null;
                });
            }
        }
    }
}
