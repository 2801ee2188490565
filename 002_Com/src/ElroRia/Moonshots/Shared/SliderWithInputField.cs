using System.Globalization;
using UnityEngine;
using UI = UnityEngine.UI;

namespace ElroRia.Moonshots.Shared {
	/// <summary>
	/// A Widget to display information in slide params must be done through parameters inside. 
	/// </summary>
	public class SliderWithInputField : Widget<SliderParameters> {

		[SerializeField, NotNull] private UI.Slider _slider;
		[SerializeField, NotNull] private UI.InputField _inputField;
		[SerializeField, NotNull] private AudioAsset _sliderSound;
		[SerializeField] private ImageMoonshots _sliderBackground;

		/// <summary>
		/// Formats using the localization system, so the separators follow the current locale.
		/// </summary>
		private string LocalizeNumber(float number) {
			return Systems.Get<LocalizationSystem>().Number(number, Model.WholeNumbers ? 0 : Model.Decimals);
		}
		protected override IPromise InitializeData() {
			UpdateComponents();

			_inputField.onValidateInput += OnValidateInput;
			//Event when the user validate his input field. Validate the input again and write it back in case the number was too big
			_inputField.onEndEdit.AddListener(OnEndEdit);
			//Event when the user change the slider. Update both input field and slider
			_slider.onValueChanged.AddListener(OnSliderValueChanged);

			return Promise.Resolved();
		}
		
		private char OnValidateInput(string text, int charIndex, char addedChar) {
			return addedChar;
		}

		protected void UpdateComponents() {
			if (_sliderBackground != null) {
				_sliderBackground.Visible = Model.ShowBackground;
			}
			_inputField.text = LocalizeNumber(Model.CurrentValue);
			_inputField.contentType = Model.WholeNumbers ? UI.InputField.ContentType.IntegerNumber : UI.InputField.ContentType.DecimalNumber;
			_inputField.keyboardType = Model.WholeNumbers ? TouchScreenKeyboardType.NumberPad : TouchScreenKeyboardType.NumbersAndPunctuation;
			// Validation is turned off; the value is only checked at end of edit by ParseNumber.
			_inputField.characterValidation = UI.InputField.CharacterValidation.None;

			// The max is set before the value, so the value is not clamped against the old range.
			_slider.maxValue = Model.WholeNumbers ? Mathf.Floor(Model.MaxValue) : Model.MaxValue;
			_slider.minValue = Model.MinValue;
			_slider.value = Model.WholeNumbers ? Mathf.Floor(Model.CurrentValue) : Model.CurrentValue;
			_slider.wholeNumbers = Model.WholeNumbers;

		}

		// User has validated his input field. Update the slider.
		public void OnEndEdit(string endValue) {
			// An empty edit leaves the current value unchanged.
			if (string.IsNullOrEmpty(endValue)) {
				return;
			}
			float newValue = ParseNumber(endValue);
			CurrentValue = newValue;
			
			if (Model.OnEndEdit != null) {
				Model.OnEndEdit(newValue);
			}
		}

		/// <summary>
		/// Unparseable text yields 0 and is then clamped. For example, with a range of 5 to 10,
		/// "abc" becomes 5 and 12 becomes 10.
		/// </summary>
		protected float ParseNumber (string value)
		{
			float newValue;
			float.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, Systems.Get<LocalizationSystem>().CurrentNumberFormat, out newValue);
			if (newValue < Model.MinValue || newValue > Model.MaxValue) {
				newValue = Mathf.Clamp(newValue, Model.MinValue, Model.MaxValue);
			}
			return newValue;
		}

		// Callback for when the slider value changed. Update the input field.
		public void OnSliderValueChanged(float newValue) {
			if (_sliderSound != null) {
				Systems.Get<DynamicAudioSystem>().Play(_sliderSound);
			}
			_inputField.text = LocalizeNumber(newValue);
			
			if (Model.ValueChangedAction != null) {
				Model.ValueChangedAction(newValue);
			}
		}

		/// <summary>
		/// Restores interactivity and slider visibility so a reused instance starts in its default
		/// state.
		/// </summary>
		public override void Dispose() {
			SetInteractable(true);
			_slider.onValueChanged.RemoveListener(OnSliderValueChanged);
			_inputField.onEndEdit.RemoveListener(OnEndEdit);

			_slider.gameObject.SetActive(true);
			base.Dispose();
		}

		public float CurrentValue {
			// Reads the displayed text back, so the value is parsed and clamped to the model
			// range.
			get { return ParseNumber(_inputField.text); }
			set {
                //Round down to a whole number
				value = Model.WholeNumbers ? Mathf.Floor(value) : value;
				_inputField.text = LocalizeNumber(value);
				this._slider.value = value;
			}
		}

		public void SetMinValue(float minValue) {
			_slider.minValue = minValue;
		}

		public void SetInteractable(bool value) {
			_slider.interactable = value;
			_inputField.interactable = value;
		}

		public float MaximumValue {
			get { return _slider.maxValue; }
			set {
				// A maximum not above the minimum hides the slider and locks the input field. The
				// new maximum is also written to the model.
				bool visible = value > _slider.minValue;
				if (_slider.gameObject.activeSelf != visible) {
					_slider.gameObject.SetActive(visible);
				}
				_inputField.interactable = value > _slider.minValue;
				_slider.maxValue = Model.MaxValue = value;
			}
		}

		protected override IPromise OnDataChanged() {
			UpdateComponents();
			return base.OnDataChanged();
		}
	}
}
