/*
 * Drives a HUD widget that shows the current recommended quest and animates it when that quest
 * completes. Event handlers track the game state and whether screens, dialogs or an info box are
 * open. A completion is played at once when none of those block it. Otherwise a flag defers it
 * until the last blocker closes or prospecting ends. Every animation goes through
 * PlayAnyAnimation, which announces its start and then runs the fade-in playable and the text
 * widget's animations in the order each case needs.
 */
using ElroRia.Millenium.Quest.Events;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using PELSALIA.MoonshotsShared;
using UnityEngine;
using UnityEngine.UI;
using Systems = ElroRia.Moonshots.Shared.Systems;
using ElroRia.Millenium.WorldMap.Widgets.Events;

namespace ElroRia.Millenium.Quest.Widgets
{
   public class HudRecommendedQuest : Widget<WidgetParameters>
   {
      [SerializeField]
      [SlotConstrain(typeof(HudRecommendedText))]
      protected SlotContent HudRecommendedText;
        
      [SerializeField]
      [SlotConstrain(typeof(ImageWidget))]
      public ImageSlotContent WidgetHighlight;

      [SerializeField]
      private PlayableMoonshots _fadeIn;

      /// <summary>
      /// Zero until UpdateRecommendedId finds a quest. It is only overwritten by a real id, so it
      /// keeps the last known quest when the lookup returns -1.
      /// </summary>
      private int _currentRecommendedId;
      /// <summary>
      /// UNDEFINED until the first GameStateChangedEvent. PlayCompletionAnimation treats UNDEFINED
      /// like PLAYER_BASE, and PlaySlideOutQuestBookButtonAgain skips the reverse fade in it.
      /// </summary>
      private GameStateEnum _currentGameState = GameStateEnum.UNDEFINED;
      private bool _areScreensOpen;
      private bool _areDialogsOpen;
      private bool _isInfoBoxOpen;
      /// <summary>
      /// Set when the recommended quest completed while a blocker was active. It is cleared once
      /// the deferred animation is started.
      /// </summary>
      private bool _completedQuestWhileNotVisible;
      /// <summary>
      /// Set in InitializeData and cleared after the first slide-in, so the first-time slide-in
      /// runs at most once per initialization.
      /// </summary>
      private bool _isOpenedFirstTime;
      /// <summary>
      /// True from the start of the world-map completion until its slide-out. While it is set,
      /// PlayQuestSlideIn does not add the default finished-event callback.
      /// </summary>
      private bool _startedPlayingCompletionOnWorldmap;

      protected override void Awake()
      {
         base.Awake();
         // Starts hidden; only a game-state change, an animation or the info-box handlers change
         // visibility afterwards.
         Visible = false;
      }

      protected override IPromise InitializeData()
      {
         _isOpenedFirstTime = true;
         // Promise.All resolves once both slots have spawned; OnInitialized then uses their
         // content.
         return Promise.All(
                 SpawnContentInLayout(HudRecommendedText), 
                 SpawnContentInLayout(WidgetHighlight,WidgetHighlight.Parameters));
      }

      protected override void AddListeners()
      {
          this.Listeners()
             .Add<GameStateChangedEvent>(OnGameStateChangedEvent)
             .Add<QuestsUpdatedEvent>(OnQuestsUpdatedEvent)
             .Add<FirstScreenOpened>(OnFirstScreenOpened)
             .Add<FirstDialogOpened>(OnFirstDialogOpened)
             .Add<LastScreenClosed>(OnLastScreenClosed)
             .Add<LastDialogClosed>(OnLastDialogClosed)
             .Add<InfoBoxSpawnEvent>(OnInfoBoxSpawnEvent)
             .Add<InfoBoxClosedEvent>(OnInfoBoxClosedEvent)
             .Add<PlayShowRecommendedQuestAnimation>(OnPlayShowRecommendedQuestAnimation)
             .Add<ShowCollectCompletedQuestHintEvent>(OnShowCollectCompletedQuestHintEvent)
             .Add<HideCollectCompletedQuestHintEvent>(OnHideCollectCompletedQuestHintEvent);
            

         base.AddListeners();
      }

      protected override void RemoveListeners()
      {
         this.Listeners().Remove<GameStateChangedEvent>(OnGameStateChangedEvent)
                    .Remove<QuestsUpdatedEvent>(OnQuestsUpdatedEvent)
                    .Remove<FirstScreenOpened>(OnFirstScreenOpened)
                    .Remove<FirstDialogOpened>(OnFirstDialogOpened)
                    .Remove<LastScreenClosed>(OnLastScreenClosed)
                    .Remove<LastDialogClosed>(OnLastDialogClosed)
                    .Remove<InfoBoxSpawnEvent>(OnInfoBoxSpawnEvent)
                    .Remove<InfoBoxClosedEvent>(OnInfoBoxClosedEvent)
                    .Remove<PlayShowRecommendedQuestAnimation>(OnPlayShowRecommendedQuestAnimation)
                    .Remove<ShowCollectCompletedQuestHintEvent>(OnShowCollectCompletedQuestHintEvent)
                    .Remove<HideCollectCompletedQuestHintEvent>(OnHideCollectCompletedQuestHintEvent);
         base.RemoveListeners();
      }

      public override void OnInitialized()
      {
         var imageWidget = WidgetHighlight.As<ImageWidget>();
         imageWidget.SetType(Image.Type.Sliced, false);
         imageWidget.Visible = false;

         // The id must be read before FirstTimeSlideInOnPlayerBase, which only plays when it is
         // above zero.
         UpdateRecommendedId();
         base.OnInitialized();

         // Hidden again after the base call, so the widget stays invisible unless the slide-in on
         // the next line shows it.
         Visible = false;

         FirstTimeSlideInOnPlayerBase();
      }

      private void OnQuestsUpdatedEvent(QuestsUpdatedEvent eventData)
      {
         // With no id yet, a refresh is needed first, or the completion check would test id 0.
         if (_currentRecommendedId <= 0)
         {
            UpdateRecommendedId();
         }

         var isRecommendedQuestCompleted = Systems.Get<QuestsSystem>().BaseQuestHandler.IsQuestCompleted(_currentRecommendedId);

         if (isRecommendedQuestCompleted)
         {
            //We can't play the animation if any of these conditions are met. We need to play it the moment they are not
            _completedQuestWhileNotVisible = _areScreensOpen || _areDialogsOpen || _isInfoBoxOpen || _currentGameState == GameStateEnum.PROSPECTING;
            if (!_completedQuestWhileNotVisible)
            {
               PlayCompletionAnimation();
            }
         }

         UpdateRecommendedId();
      }

      private void FirstTimeSlideInOnPlayerBase()
      {
         // All three conditions are required; the animation also depends on the QuestsSystem
         // helper allowing it.
         if (_currentRecommendedId > 0
             && _isOpenedFirstTime
             && Systems.Get<QuestsSystem>().QuestSystemHelper.ShowRecommendedAnimation)
         {
            PlayAnyAnimation(AnimationType.SlideInOnPlayerBase);
            _isOpenedFirstTime = false;
         }
      }

      private void OnGameStateChangedEvent(GameStateChangedEvent eventData)
      {
         // True for any move out of PROSPECTING, not only a move to PLAYER_BASE.
         var transitionFromProspectingToPlayerBase = _currentGameState == GameStateEnum.PROSPECTING
                                                     && eventData.ActiveGameState != GameStateEnum.PROSPECTING;
         // True for any known previous state moving into PLAYER_BASE. Example: WORLD_MAP to
         // PLAYER_BASE slides in, but the first event from UNDEFINED falls through to the plain
         // visibility branch.
         var openOnPlayerBaseOnGameStart = _currentGameState != GameStateEnum.UNDEFINED
                                           && eventData.ActiveGameState == GameStateEnum.PLAYER_BASE;
         // Stored before the branches so that PlayCompletionAnimation, reached via
         // CompletedWhileInvisible, sees the new state.
         _currentGameState = eventData.ActiveGameState;

         // Plays the deferred completion when prospecting ends without checking screens or
         // dialogs. Example: PROSPECTING to PLAYER_BASE while hidden becomes
         // CompletionOnProspectingSwitchToPlayerBase.
         if (transitionFromProspectingToPlayerBase && _completedQuestWhileNotVisible)
         {
            PlayAnyAnimation(AnimationType.CompletedWhileInvisible);
            _completedQuestWhileNotVisible = false;
         }
         else if (openOnPlayerBaseOnGameStart)
         {
            PlayAnyAnimation(AnimationType.SlideInOnPlayerBase);
         }
         else
         {
            // Without an animation, the widget is shown only on the player base.
            Visible = eventData.ActiveGameState == GameStateEnum.PLAYER_BASE;
         }
      }

      private void OnLastScreenClosed(WidgetEvent eventData)
      {
         _areScreensOpen = false;
         // A blocker cleared, so a deferred completion may now play.
         ShouldStartAnimationAfterBecomingVisible();
      }

      private void OnLastDialogClosed(WidgetEvent eventData)
      {
         _areDialogsOpen = false;
         ShouldStartAnimationAfterBecomingVisible();
      }

      private void OnInfoBoxSpawnEvent(InfoBoxSpawnEvent eventData)
      {
         _isInfoBoxOpen = true;
         // Hides immediately; nothing here re-shows it on close unless a deferred completion
         // plays.
         Visible = false;
      }

      private void OnInfoBoxClosedEvent(InfoBoxClosedEvent eventData)
      {
         _isInfoBoxOpen = false;
         ShouldStartAnimationAfterBecomingVisible();
      }

      private void OnFirstScreenOpened(WidgetEvent eventData)
      {
         // Opening only records the blocker; visibility is unchanged.
         _areScreensOpen = true;
      }

      private void OnFirstDialogOpened(WidgetEvent eventData)
      {
         _areDialogsOpen = true;
      }

      private void OnPlayShowRecommendedQuestAnimation(PlayShowRecommendedQuestAnimation eventData)
      {
         PlayAnyAnimation(AnimationType.SlideInOnPlayerBase);
         // Prevents the first-time slide-in from repeating after an externally requested one.
         _isOpenedFirstTime = false;
      }

      private void OnShowCollectCompletedQuestHintEvent(ShowCollectCompletedQuestHintEvent eventData)
      {
      }

      private void OnHideCollectCompletedQuestHintEvent(HideCollectCompletedQuestHintEvent eventData)
      {
      }
      
      private void PlayAnyAnimation(AnimationType animationType)
      {
         // Sent once per call. CompletedWhileInvisible re-enters through PlayCompletionAnimation,
         // so in world map or player base that path sends it twice.
         EventsManager.SendEvent<ShowRecommendedQuestAnimationStartedEvent>(null);

         switch (animationType)
         {
            case AnimationType.CompletedWhileInvisible:
               PlayCompletionAnimation();
               break;

            case AnimationType.CompletionOnPlayerBase:
               // Already visible on the player base, so only the text animation plays, with no
               // fade-in.
               HudRecommendedText.As<HudRecommendedText>().Play();
               break;

            case AnimationType.CompletionOnProspectingSwitchToPlayerBase:
               // Fades in first, then runs the text Play as the slide-in's completion callback.
               PlayQuestSlideIn(HudRecommendedText.As<HudRecommendedText>().Play);
               break;

            case AnimationType.CompletionOnWorldmap:
               PlayCompleteOnWorldmapAnimation();
               break;

            case AnimationType.SlideInOnPlayerBase:
               PlayQuestSlideIn();
               break;
         }
      }

      private void ShouldStartAnimationAfterBecomingVisible()
      {
         // Game state is not checked here; in PROSPECTING, PlayCompletionAnimation plays nothing
         // and the flag is still cleared.
         if (_completedQuestWhileNotVisible
             && !_areDialogsOpen
             && !_areScreensOpen
             && !_isInfoBoxOpen)
         {
            PlayAnyAnimation(AnimationType.CompletedWhileInvisible);
            _completedQuestWhileNotVisible = false;
         }
      }

      /// <summary>
      /// Only WORLD_MAP and PLAYER_BASE (or UNDEFINED, the base before any state change) start an
      /// animation here. In any other state a completion found directly in OnQuestsUpdatedEvent
      /// plays nothing, and a deferred one has its flag cleared by the caller anyway.
      /// </summary>
      private void PlayCompletionAnimation()
      {
         if (_currentGameState == GameStateEnum.WORLD_MAP)
         {
            PlayAnyAnimation(AnimationType.CompletionOnWorldmap);
         }
         else if (_currentGameState == GameStateEnum.PLAYER_BASE || _currentGameState == GameStateEnum.UNDEFINED)
         {
            // Visible means the panel is already shown. Hidden means it must fade in first, the
            // case after leaving prospecting.
            PlayAnyAnimation(Visible
                ? AnimationType.CompletionOnPlayerBase
                : AnimationType.CompletionOnProspectingSwitchToPlayerBase);
         }
      }
      
      [ContextMenu("PlayCompleteOnWorldmapAnimation")]
      private void PlayCompleteOnWorldmapAnimation()
      {
         // Set before the fade so any slide-in started meanwhile omits the finished event.
         _startedPlayingCompletionOnWorldmap = true;
         Visible = true;
         // The text stays hidden until the fade completes, then plays its world-map completion.
         HudRecommendedText.As<HudRecommendedText>().Visible = false;
         _fadeIn.Play(() =>
         {
            HudRecommendedText.As<HudRecommendedText>().Visible = true;
            // When the text finishes, the callback reverses the fade and clears the world-map
            // flag.
            HudRecommendedText.As<HudRecommendedText>().PlayCompleteFromWorldmap(PlaySlideOutQuestBookButtonAgain);
         });
      }

      [ContextMenu("Play Slide In")]
      private void PlayQuestSlideIn(System.Action onComplete = null)
      {
         Visible = true;
         HudRecommendedText.As<HudRecommendedText>().Visible = false;
        
         _fadeIn.Play(() =>
         {
            // Evaluated when the fade ends, not at call time, so a world-map completion started
            // meanwhile still suppresses the finished event.
            if (onComplete == null && !_startedPlayingCompletionOnWorldmap)
            {
               onComplete = () => { EventsManager.SendEvent<ShowRecommendedQuestAnimationFinishedEvent>(null); };
            }

            HudRecommendedText.As<HudRecommendedText>().Visible = true;
            HudRecommendedText.As<HudRecommendedText>().PlaySlideInAnimation(onComplete);
         });
      }

      private void PlaySlideOutQuestBookButtonAgain()
      {
         // Before the first game-state event there is nothing to slide back out.
         if (_currentGameState != GameStateEnum.UNDEFINED)
         { 
            _fadeIn.PlayBackward(null);
         }
         _startedPlayingCompletionOnWorldmap = false;
      }

       private void UpdateRecommendedId()
      {
         var firstRecommendedQuestLevelWodId = Systems.Get<QuestsSystem>().BaseQuestHandler.GetFirstRecommendedQuestLevelWodId();
         // -1 means no recommended quest; the previous id is kept.
         if (firstRecommendedQuestLevelWodId != -1)
         {
            _currentRecommendedId = firstRecommendedQuestLevelWodId;
         }
      }

      /// <summary>
      /// Editor context-menu helpers that broadcast the hint events.
      /// </summary>
      [ContextMenu("SendShowAnimation")]
      private void SendShowAnimation()
      {
         EventsManager.SendEvent<ShowCollectCompletedQuestHintEvent>(null);
      }
        
      [ContextMenu("SendHideAnimation")]
      private void SendHideAnimation()
      {
         EventsManager.SendEvent<HideCollectCompletedQuestHintEvent>(null);
      }

      /// <summary>
      /// CompletedWhileInvisible resolves to one of the other completion types through
      /// PlayCompletionAnimation, based on the current state and visibility.
      /// </summary>
      internal enum AnimationType
      {
         CompletionOnProspectingSwitchToPlayerBase,
         CompletionOnWorldmap,
         CompletionOnPlayerBase,
         CompletedWhileInvisible,
         SlideInOnPlayerBase
      }
   }
}
