/*
 * Drives a floating HUD chest button from its parameters, redrawing everything whenever data is
 * initialized or changed. `UpdateComponents` picks one overlay mode in priority order: step
 * indicators, then text, then a once-per-second countdown to `EndTime`, else no overlay. The
 * countdown runs through a lazily created update handler guarded by `_updatingTime`, and it
 * flashes once the current time passes `WarningTime`. Removing listeners stops both tweeners and
 * the countdown.
 */
using System;
using PELSALIA.MoonshotsShared;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class ChestButton : HudFloatingActionButtonBase<ChestButtonParameters>
    {
        [SerializeField]
        private Image _image;

        [SerializeField]
        private Image _glow;

        [SerializeField]
        private Image[] _steps;

        [SerializeField]
        private Image[] _stepsGlow;

        [SerializeField]
        private StyledTextMeshProUgui _text;

        [SerializeField]
        private Sprite _step;

        [SerializeField]
        private Sprite _stepComplete;

        [SerializeField]
        private Transform _shade;

        [SerializeField]
        private GraphicColorsTweener _glowTweener;
        
        [SerializeField]
        private GraphicColorTweener _flashTweener;

        [SerializeField]
        private Animator _scaleAnimation;

        /// <summary>
        /// Interval given to the update handler, so the countdown text refreshes once a second.
        /// </summary>
        private const float SECONDS_TO_UPDATE_TIMER = 1f;

        /// <summary>
        /// Tracks whether the handler is running, so repeated start or stop calls neither restart
        /// it nor stop it twice.
        /// </summary>
        private bool _updatingTime;

        private UpdateHandler _updateHandler;

        protected override IPromise InitializeData()
        {
            UpdateComponents();

            return base.InitializeData();
        }

        private void UpdateComponents()
        {
            SetAction(Model.Action);
            
            // The open or closed sprite and the glow follow `Model.Open` whichever overlay mode is
            // chosen below.
            _image.sprite = Model.Open ? Model.ImageOpen : Model.ImageClosed;
            _glow.gameObject.SetActive(Model.Open);

            // Steps win over text and timer. The glow tweener is reset, then replayed if any step
            // is Complete. Example: two steps, the first Complete, with four step images: two
            // show, the first with the complete sprite and its glow, and the other two are hidden.
            if (Model.Steps != null && Model.Steps.Length > 0)
            {
                StopTweener(_glowTweener);
                StopUpdatingTime();
                _shade.gameObject.SetActive(true);
                _text.gameObject.SetActive(false);
                for (int i = 0; i < _steps.Length; i++)
                {
                    if (i < Model.Steps.Length)
                    {
                        _steps[i].gameObject.SetActive(true);
                      
                        _steps[i].sprite = Model.Steps[i] == ChestButtonStepState.Complete ? _stepComplete : _step;
                        _stepsGlow[i].gameObject.SetActive(Model.Steps[i] == ChestButtonStepState.Complete);
                        if (Model.Steps[i] == ChestButtonStepState.Complete)
                        {
                            PlayTweener(_glowTweener);
                        }
                    }
                    else
                    {
                        _steps[i].gameObject.SetActive(false);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(Model.LocalizedText) || Model.LocId != null)
            {          
                StopUpdatingTime();
                _shade.gameObject.SetActive(true);
                _text.gameObject.SetActive(true);
                SetStepsActive(false);
                _text.Text = Model.LocId != null ? Model.LocId.Text() : Model.LocalizedText;
            }
            else if (Model.EndTime > 0)
            {
                // The text is not written in this branch; `UpdateRemainingTime` writes it on the
                // handler's ticks.
                StartUpdatingTime();
                _shade.gameObject.SetActive(true);
                _text.gameObject.SetActive(true);
                SetStepsActive(false);
            }
            else
            {
                StopUpdatingTime();
                _shade.gameObject.SetActive(false);
            }

            // Collectable chests play the scale animation from its start. Otherwise the animator
            // is disabled and the scale reset to 1, so no partial scale remains.
            if (Model.IsSpecialChestCollectable)
            {
                _scaleAnimation.enabled = true;
                _scaleAnimation.Play(0);
            }
            else
            {
                _scaleAnimation.StopPlayback();
                _scaleAnimation.enabled = false;
                _scaleAnimation.transform.localScale = Vector3.one;
            }
        }

        void SetStepsActive(bool value)
        {
            for (int i = 0; i < _steps.Length; i++)
            {
                _steps[i].gameObject.SetActive(value);
            }
        }

        void StartUpdatingTime()
        {
            // Created once and reused across mode switches.
            if (_updateHandler == null)
            {
                _updateHandler = this.CreateUpdateHandler(UpdateRemainingTime, SECONDS_TO_UPDATE_TIMER);
            }

            if (!_updatingTime)
            {
                _updatingTime = true;
                _updateHandler.StartUpdate();
            }
        }

        void StopUpdatingTime()
        {
            if (_updatingTime)
            {
                _updatingTime = false;
                _updateHandler.StopUpdate();
            }
        }

        void UpdateRemainingTime()
        {
            if (Model.EndTime > 0)
            {
                // Clamped at zero, so the text never shows negative time once `EndTime` has
                // passed.
                var time = Math.Max(0, Model.EndTime - TimestampUtil.CurrentTime);
                _text.Text = time.ToTimeString();
            }

            // Example: `WarningTime` 100 and current time 101 start the flash; `PlayTweener`
            // ignores the repeat calls while it plays.
            if (TimestampUtil.CurrentTime > Model.WarningTime)
            {
                PlayTweener(_flashTweener);
            }
            else
            {
                StopTweener(_flashTweener);
            }
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponents();

            return base.OnDataChanged();
        }

        protected override void RemoveListeners()
        {
            StopTweener(_glowTweener);
            StopTweener(_flashTweener);

            StopUpdatingTime();

            base.RemoveListeners();
        }

        private void PlayTweener(GraphicColorTweener tweener)
        {
            // Guard keeps a running tween from restarting every second.
            if (!tweener.IsPlaying)
            {
                tweener.Play();
            }
        }

        private void StopTweener(GraphicColorTweener tweener)
        {
            // Restores the initial colors before stopping, so the graphic is not left at an
            // intermediate color.
            tweener.RestoreInitialState();
            tweener.Stop();
        }
    }

    [Serializable]
    public class ChestButtonParameters : FloatingActionButtonBaseParameters
    {
        public Sprite ImageClosed;
        public Sprite ImageOpen;
        public bool Open;

        public ChestButtonStepState[] Steps;
        /// <summary>
        /// Compared with `TimestampUtil.CurrentTime`; 0 or less leaves the timer mode off.
        /// </summary>
        public double EndTime;
        public double WarningTime;
        public bool IsSpecialChestCollectable;
    }
}
