/*
 * Pulses the peace shield widget's icon as the shield nears expiry. While the shield is active, an
 * update handler polls the time left; once it falls inside the slow and fast pulse window, the
 * handler builds a sequence of fade tweens sized to the remaining window, stops polling and plays
 * it. On completion the component broadcasts a PeaceShieldUpdateEvent, which it also listens to
 * itself, so polling restarts if the shield is still active.
 */
using System;
using PELSALIA.MoonshotsShared;
using ElroRia.Millennium;
using ElroRia.Millennium.Buffs;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    //Takes a HudFloatingAction and animates the widget.
    [RequireComponent(typeof(HudFloatingAction))]
    public class PeaceShieldAnimationComponent : MonoBehaviour, IWidgetComponent, IValidateAssetCallbackReceiver
    {
        [SerializeField] private HudFloatingAction _hudFloatingAction;
        [SerializeField] private GraphicColorTweener _fastPulseAnimationFadeIn;
        [SerializeField] private GraphicColorTweener _fastPulseAnimationFadeOut;
        [SerializeField] private GraphicColorTweener _slowPulseAnimationFadeIn;
        [SerializeField] private GraphicColorTweener _slowPulseAnimationFadeOut;
        [SerializeField] private PlayableSequence _animationSequence;
        /// <summary>
        /// Length in seconds of the slow pulse phase, one fade per second. With
        /// SecondsLeftForFastPulse the window is 30 seconds by default.
        /// </summary>
        [SerializeField] private int SecondsLeftForSlowPulse = 25;
        [SerializeField] private int SecondsLeftForFastPulse = 5;
        
        /// <summary>
        /// Tracks whether the shield has expired and what the remaining time is.
        /// </summary>
        private int _slowAnimationCount;
        private int _fastAnimationCount;
        private UpdateHandler _updateHandler;
        private bool _firstTime;
        private ConsumablesSystem _consumablesSystem;
        private int _totalDuration;
        private bool IsPeaceShieldAcitve => Systems.Get<ConsumablesSystem>()
            .GetHandler<ConsumablePeaceShieldHandler>().IsActive;

        public bool IsAssetValid()
        {
            return _hudFloatingAction != null;
        }

        private void Awake()
        {
            _consumablesSystem = Systems.Get<ConsumablesSystem>();
            // ShouldPlayAnimation runs through this handler only between StartUpdate and
            // StopUpdate.
            _updateHandler = this.CreateUpdateHandler(ShouldPlayAnimation);
            _totalDuration = SecondsLeftForSlowPulse + SecondsLeftForFastPulse;
            // Builds the full-length sequence up front: with defaults, 25 slow fades, 10 fast
            // fades and one final fade in, 36 in all.
            UpdatePlayableSequence(0);
            AddListeners();
        }

        /// <summary>
        /// Detaches the icon from every tweener so that none of them keeps driving a disposed
        /// widget's image.
        /// </summary>
        public void OnDispose()
        {
            _animationSequence.Stop();
            _slowPulseAnimationFadeIn.Graphic = null;
            _slowPulseAnimationFadeOut.Graphic = null;
            _fastPulseAnimationFadeIn.Graphic = null;
            _fastPulseAnimationFadeOut.Graphic = null;
            RemoveListeners();
        }

        public void OnInitialized()
        {
            UpdateCoroutine();
        }
        
        private void AddListeners()
        {
            this.Listeners()
                .Add<PeaceShieldUpdateEvent>(OnPeaceShieldUpdateEvent)
                .Add<BeginnersBoostDeactivatedEvent>(OnBeginnersBoostDeactivatedEvent);
        }
        
        private void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnBeginnersBoostDeactivatedEvent(BeginnersBoostDeactivatedEvent eventData)
        {
            _animationSequence.Stop();
            UpdateCoroutine();
        }

        private void OnPeaceShieldUpdateEvent(PeaceShieldUpdateEvent eventData)
        {
            UpdateCoroutine();
        }
        
        /// <summary>
        /// Stopping before starting restarts polling cleanly when it is already running.
        /// </summary>
        private void UpdateCoroutine()
        {
            if (!IsPeaceShieldAcitve)
            {
                _updateHandler.StopUpdate();
            }
            else
            {
                _updateHandler.StopUpdate();
                _updateHandler.StartUpdate();
            }
        }
        
        private const double SHIELD_DURATION_EPSILON = 5;
        /// <summary>
        /// Polls only while no sequence is playing, so an animation in progress is never rebuilt.
        /// </summary>
        private void ShouldPlayAnimation()
        {
            var timeLeft = _consumablesSystem.GetHandler<ConsumablePeaceShieldHandler>().TimeLeft;
            if (timeLeft > 0 && timeLeft <= _totalDuration &&
                !_animationSequence.IsPlaying)
            {
                var intValue = Mathf.FloorToInt((float)timeLeft);
                // Despite its name, this is the number of seconds already elapsed in the pulse
                // window. For example, 12.7 s left floors to 12, giving 30 - 12 = 18.
                var remainingTime = _totalDuration - intValue;
                UpdatePlayableSequence(remainingTime);
                StartAnimation();
            }
        }

        [ContextMenu("Start Animation")]
        private void StartAnimation()
        {
            // Polling stops here even when no icon is found, and it stays stopped until the next
            // peace shield or boost event.
            _updateHandler.StopUpdate();
            var image = GetPeaceShieldWidgetIconImage();
            if (image == null) return;
            _slowPulseAnimationFadeIn.Graphic = image;
            _slowPulseAnimationFadeOut.Graphic = image;
            _fastPulseAnimationFadeIn.Graphic = image;
            _fastPulseAnimationFadeOut.Graphic = image;
            _animationSequence.Play(OnComplete);
        }

        private Image GetPeaceShieldWidgetIconImage()
        {
            var widget = _hudFloatingAction.GetPeaceShieldWidget();
            return widget != null ? widget.GetIconImage() : null;
        }

        private void OnComplete()
        {
            _slowPulseAnimationFadeIn.RestoreInitialState();
            // Reports the shield as active only if more than SHIELD_DURATION_EPSILON seconds
            // remain. This component's own handler then restarts polling if the shield is still
            // active.
            EventsManager.SendEvent(new PeaceShieldUpdateEvent{IsActive = Systems.Get<ConsumablesSystem>().GetHandler<ConsumablePeaceShieldHandler>().TimeLeft > SHIELD_DURATION_EPSILON});
        }

        private void UpdatePlayableSequence(int remainingTime)
        {
            var isEmpty = _animationSequence.Playables.Count <= 0;
            // At zero elapsed seconds, the sequence that has already been built is kept as is.
            if (remainingTime <= 0 && !isEmpty) return;
            _animationSequence.Playables.Clear();
            // Trims the slow phase by the elapsed seconds. At 18 elapsed there are 25 - 18 = 7
            // slow fades, alternating out and in starting with out, followed by 10 fast fades. An
            // empty sequence always enters this branch.
            if (SecondsLeftForSlowPulse - remainingTime > 0 || isEmpty)
            {
                for (int i = 0; i < SecondsLeftForSlowPulse - remainingTime; i++)
                {
                    _animationSequence.Playables.Add(i % 2 == 0
                        ? _slowPulseAnimationFadeOut
                        : _slowPulseAnimationFadeIn);
                }
            }

            if (_totalDuration - remainingTime < 0) return;
            // Example with defaults: remainingTime 27 gives (30 - 27) * 2 = 6 fast fades; at 25 or
            // less it gives 10.
            var numberOfFastPulses = remainingTime <= SecondsLeftForSlowPulse ? SecondsLeftForFastPulse * 2 : (_totalDuration - remainingTime) * 2;
            for (int i = 0; i < numberOfFastPulses; i++)
            {
                _animationSequence.Playables.Add(i % 2 == 0
                    ? _fastPulseAnimationFadeIn
                    : _fastPulseAnimationFadeOut);
            }

            // A final fade in ends the sequence on a fully shown icon.
            _animationSequence.Playables.Add(_fastPulseAnimationFadeIn);
        }
    }
}
