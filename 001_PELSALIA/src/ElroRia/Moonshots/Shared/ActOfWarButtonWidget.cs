/*
 * Drives a button widget that shows localized text and runs a looping flash on its glow and
 * bracket images. OnInitialized records the images' starting colors and bracket scale, applies the
 * model's parameters and action, then registers Lerp with UpdatesSystem. Each frame, Lerp advances
 * a timer and samples three curves to blend glow color, bracket color and bracket scale from their
 * defaults toward the animate color or zero. RemoveListeners stops the loop and restores the
 * recorded defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using ElroRia.MoonshotsShared;

namespace ElroRia.Moonshots.Shared
{
    public class ActOfWarButtonWidget : ButtonWidgetBase<ActOfWarButtonParameters>
    {
        [SerializeField] private Text _text;

        [SerializeField] private Image _glow;
        [SerializeField] private Image _brackets;
        [SerializeField] private ImageMoonshots _icon;

        [SerializeField] private float _flashSpeed = 1f;

        [SerializeField] private ColorReference _animateColor;

        [SerializeField] private AnimationCurveAsset _glowColorAnimation;
        [SerializeField] private AnimationCurveAsset _bracketsColorAnimation;
        [SerializeField] private AnimationCurveAsset _bracketsScaleAnimation;

        private Color _defaultGlowColor;
        private Color _defaultBracketsColor;

        private float _lerp;

		private Vector3 _defaultBracketsScale;

        private bool _lerping;

        #region setup

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Defaults must be captured before StartLerping, because Lerp blends from these values
            // and StopLerping restores them.
            _defaultGlowColor = _glow.color;
            _defaultBracketsColor = _brackets.color;

			_defaultBracketsScale = _brackets.rectTransform.localScale;

            ApplyParameters(Model);

            SetAction(Model.Action);

            StartLerping();
        }

        protected override void RemoveListeners()
        {
            StopLerping();

			base.RemoveListeners();
		}
		#endregion

		#region update

		protected override IPromise OnDataChanged()
        {
            if (Model != null)
            {
                ApplyParameters(Model);
            }
            else
            {
                // A null model hides the widget instead of applying parameters, which would
                // dereference the model.
                Visible = false;
            }

            return base.OnDataChanged();
        }

        #endregion

        public override void ApplyParameters(ActOfWarButtonParameters parameters)
        {
            base.ApplyParameters(parameters);
		
            // display text in parameters.TitleText_DoNotUse in case property parameters.LocId is empty
            SetText(parameters.LocId != null ? parameters.LocId.Key : parameters.TitleText_DoNotUse);
        }

		public void SetText(string text)
		{
			// Hides the text object for a null or empty key, but the localization lookup still
			// runs and is assigned.
			_text.gameObject.SetActive(!string.IsNullOrEmpty(text));
			_text.text = Systems.Get<LocalizationSystem>().Text(text);
		}

		public void SetText(LocalizationKey key, params object[] args)
		{
			var text = key.Text(args);

			_text.gameObject.SetActive(!string.IsNullOrEmpty(text));
			_text.text = text;
		}

		#region lerping

		private void StartLerping()
        {
            // The flag stops repeated starts from registering Lerp twice with UpdatesSystem.
            if (_lerping == false)
            {
                _lerping = true;
                UpdatesSystem.AddUpdate(Lerp, null);
            }
        }

        private void StopLerping()
        {
            _lerping = false;
            _lerp = 0f;

            _glow.color = _defaultGlowColor;
            _brackets.color = _defaultBracketsColor;
			_brackets.rectTransform.localScale = _defaultBracketsScale;

            UpdatesSystem.RemoveUpdate(Lerp);
        }

        private void Lerp()
        {
            // The timer only grows until StopLerping resets it, so the curves' wrap modes decide
            // whether the flash repeats; with speed 2, after 0.5 seconds the curves are sampled at
            // 1.
            _lerp += Time.deltaTime * _flashSpeed;
            _glow.color = Color.Lerp(_defaultGlowColor, _animateColor.Value, _glowColorAnimation.Value.Evaluate(_lerp));
            _brackets.color = Color.Lerp(_defaultBracketsColor, _animateColor.Value, _bracketsColorAnimation.Value.Evaluate(_lerp));
			_brackets.rectTransform.localScale = Vector3.Lerp(_defaultBracketsScale, Vector3.zero, _bracketsScaleAnimation.Value.Evaluate(_lerp));
		}

        #endregion
    }
}
