/*
 * Displays a badge as either a number or an icon, driven by BadgeWidgetParameters, and animates it
 * through Animator triggers. InitializeData applies color, position and icon, then fades in.
 * Spawners later call OnUpdateWidget with new values; it clamps and localizes the text and picks a
 * fade-in or update animation. Optional game events start and stop a highlight, and animation
 * events from BadgeAnimationEvent end a fade-out. Every animation goes through SetTriggers, which
 * sets the requested triggers and resets all the others.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using TextMeshProUGUI = TMPro.TextMeshProUGUI;

namespace PELSALIA.Millennium
{
    public class BadgeWidget : Widget<BadgeWidgetParameters>
    {
        [SerializeField] private TextMeshProUGUI _amount;
        [SerializeField] private ImageMoonshots _background;
        [SerializeField] private ImageMoonshots _icon;
        /// <summary>
        /// Sprite id loaded when the icon is shown but SpriteId is empty.
        /// </summary>
        [SerializeField] private string _cachedImage = "checkmark";
        /// <summary>
        /// Localized text shown for values above _clampLimit, formatted with the clamped number.
        /// </summary>
        [SerializeField] private LocalizationKey _maxbadgeValue;
        [SerializeField] private Animator _animator;
        [SerializeField] private BadgeAnimationEvent _animationEvent;

        /// <summary>
        /// Largest number displayed as is.
        /// </summary>
        [SerializeField] private int _clampLimit = 99;

        /// <summary>
        /// Last value passed to OnUpdateWidget, stored unclamped; it starts at 0.
        /// </summary>
        private int _currentAmount;
        
        /// <summary>
        /// Set once fade-in has been triggered; fade-in then plays only once, and update animations
        /// run only afterwards.
        /// </summary>
        private bool _showBadge;
        private bool _isHighlighting;

        private Action _disposeCallback;

        private const string ANIMATION_UPDATE_TRIGGER = "Update";
        private const string ANIMATION_FADE_IN_TRIGGER = "FadeIn";
        private const string ANIMATION_FADE_OUT_TRIGGER = "FadeOut";
        private const string ANIMATION_HIGHLIGHT_TRIGGER = "Highlight";

        protected override IPromise InitializeData()
        {
            _background.color = Model.BackgroundColor.Value;
            SetPosition();
            ShowHideIcon(Model.ShowIcon);
            
            if (Model.ShowIcon)
            {
                // Icon mode shows no number, and on the sprite-loading paths below OnUpdateWidget
                // is not called.
                _amount.text = string.Empty;
                
                if (!string.IsNullOrEmpty(Model.SpriteId))
                {
                    return AssetProvider.GetSpriteAndSet(Model.SpriteId, _icon).Then(PlayFadeInAnimation);
                }
                else if (_icon.name != _cachedImage)
                {
                    // Compares the icon object's name, not its sprite, with _cachedImage. When
                    // they match, nothing is loaded and the code falls through to the number path
                    // below.
                    return AssetProvider.GetSpriteAndSet(_cachedImage, _icon).Then(PlayFadeInAnimation);
                }
            }
            OnUpdateWidget(Model.BadgeValue);
            // OnUpdateWidget may already have triggered fade-in; this call then does nothing
            // because _showBadge is set.
            return Promise.Resolved().Then(PlayFadeInAnimation);
        }

        protected override void AddListeners()
        {
            // Both event types must be assigned, the same check RemoveListeners uses, so subscribe
            // and unsubscribe stay paired.
            if (Model.StartHighlightAnimation && Model.StopHighglightAnimation)
            {
                EventsManager.AddTypedListener(Model.StartHighlightAnimation.GetEventType(), OnStartUpdateBadgeAnimationEvent);
                EventsManager.AddTypedListener(Model.StopHighglightAnimation.GetEventType(), OnStopUpdateBadgeAnimationEvent);
            }

            _animationEvent.OnAnimationEvent += OnAnimationEvent;

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            if (Model.StartHighlightAnimation && Model.StopHighglightAnimation)
            {   
                EventsManager.RemoveTypedListener(Model.StartHighlightAnimation.GetEventType(), OnStartUpdateBadgeAnimationEvent);
                EventsManager.RemoveTypedListener(Model.StopHighglightAnimation.GetEventType(), OnStopUpdateBadgeAnimationEvent);
            }
            
            _animationEvent.OnAnimationEvent -= OnAnimationEvent;
            
            base.RemoveListeners();
        }

        public void OnUpdateWidget(int newText)
        {
            if (_currentAmount != newText)
            {
                // Example with a limit of 99: 150 shows the _maxbadgeValue text with 99, 42 shows
                // 42, and -3 shows 0.
                int clampedValue = Mathf.Clamp(newText, 0, _clampLimit);
                
                if (!Model.ShowIcon)
                {
                    var localiziationSystem = Systems.Get<LocalizationSystem>();
                    _amount.text = newText > _clampLimit ? localiziationSystem.Text(_maxbadgeValue, localiziationSystem.Number(clampedValue, 0)) : localiziationSystem.Number(clampedValue, 0);
                }
                
                // The raw value is stored, so going from 150 to 120 still counts as a change and
                // animates, though both show the same text.
                _currentAmount = newText;
                // A hidden widget fades in, while a visible one plays the update animation.
                if (!Visible)
                {
                    PlayFadeInAnimation();
                }
                else
                {
                    PlayUpdateAnimation();
                }
            }
            else if (!_showBadge && newText > 0)
            {
                // An unchanged positive value still fades the badge in if it has not been shown
                // yet.
                PlayFadeInAnimation();
            }
        }

        private void ShowHideIcon(bool showIcon)
        {
            if (_icon.gameObject.activeSelf != showIcon)
            {
                _icon.gameObject.SetActive(showIcon);
            }
        }
        
        private void SetPosition()
        {
            if (Model.PositionConfig)
            {
                rectTransform.anchorMax = Model.PositionConfig.AnchorMax;
                rectTransform.anchorMin = Model.PositionConfig.AnchorMin;
                rectTransform.pivot = Model.PositionConfig.Pivot;
                rectTransform.anchoredPosition = Model.PositionConfig.AnchorPosition;
            }
        }

        private void OnStartUpdateBadgeAnimationEvent(IGameEvent eventData)
        {
            if (!_isHighlighting)
            {
                _isHighlighting = true;
                // Only the highlight trigger stays set; the update and fade triggers are reset.
                SetTriggers(false, false, false, true);
            }
        }
        
        private void OnStopUpdateBadgeAnimationEvent(IGameEvent eventData)
        {
            if (_isHighlighting)
            {
                _isHighlighting = false;
                // Ending a highlight sets the fade-in trigger again.
                SetTriggers(false, true, false, false);
            }
        }

        [ContextMenu("PlayFadeInAnimation")]
        public void PlayFadeInAnimation()
        {
            if (!_showBadge)
            {
                _showBadge = true;
                SetTriggers(false, true, false, false);
            }
        }

        [ContextMenu("PlayUpdateAnimation")]
        public void PlayUpdateAnimation()
        {
            // Skipped during a highlight and before the first fade-in; the fade-in trigger is set
            // along with the update trigger.
            if (!_isHighlighting && _showBadge)
            {
                SetTriggers(true, true, false, false);
            }
        }

        private void OnAnimationEvent(BadgeAnimationEventEnum eventEnum)
        {
            // Acts only at the end of a fade-out, and only when a dispose callback is set and the
            // widget is visible.
            if (eventEnum == BadgeAnimationEventEnum.FadeOutEnd && _disposeCallback != null && Visible)
            {
                // Pending triggers are cleared before the callback runs.
                SetTriggers(false, false, false, false);
                _disposeCallback();
            }
        }

        private void SetTriggers(bool setUpdateTrigger, bool setFadeInTrigger, bool setFadeOutTrigger, bool setHighlightTrigger)
        {
            // With the animator's object inactive nothing is set or reset, although callers have
            // already changed _showBadge or _isHighlighting.
            if (_animator.gameObject.activeSelf)
            {
                if (setUpdateTrigger)
                {
                    _animator.SetTrigger(ANIMATION_UPDATE_TRIGGER);
                }
                else
                {
                    // Each trigger not requested is reset, so one left from an earlier call does
                    // not fire later.
                    _animator.ResetTrigger(ANIMATION_UPDATE_TRIGGER);
                }
                
                if (setHighlightTrigger)
                {
                    _animator.SetTrigger(ANIMATION_HIGHLIGHT_TRIGGER);
                }
                else
                {
                    _animator.ResetTrigger(ANIMATION_HIGHLIGHT_TRIGGER);
                }
                
                if (setFadeInTrigger)
                {
                    _animator.SetTrigger(ANIMATION_FADE_IN_TRIGGER);
                }
                else
                {
                    _animator.ResetTrigger(ANIMATION_FADE_IN_TRIGGER);
                }
                
                if (setFadeOutTrigger)
                {
                    _animator.SetTrigger(ANIMATION_FADE_OUT_TRIGGER);
                }
                else
                {
                    _animator.ResetTrigger(ANIMATION_FADE_OUT_TRIGGER);
                }
            }
        }
    }
}
