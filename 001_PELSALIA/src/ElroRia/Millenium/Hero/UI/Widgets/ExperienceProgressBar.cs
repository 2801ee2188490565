/*
 * Shows hero experience as a slider and text, plus a second prediction slider for expected gains.
 * At max level the bar is full and the text shows only the current experience. Otherwise it shows
 * current and total experience with the normalized value. The prediction is cleared on every data
 * change and on Dispose.
 */
using ElroRia.Moonshots.Shared;

using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
	public class ExperienceProgressBar : Widget<ExperienceProgressBarParameters>
	{
		[SerializeField]
		private Slider             _slider;
		
		[SerializeField]
		private Slider             _predictingSlider;

		[SerializeField]
		private TextMoonshots	   _sliderText;

		[SerializeField]
		private LocalizationKey	   _proportionalFormatLocKey;

		[SerializeField]
		private LocalizationKey	   _maxLevelReachedLocKey;

		protected override IPromise InitializeData()
		{
			UpdateBar();
			
			return Promise.Resolved();
		}

		private void UpdateBar()
		{
			if (Model.MaxLevel)
			{
				_sliderText.text = _maxLevelReachedLocKey.Text(Model.CurrentExp);
				_slider.value = 1f;
			}
			else
			{
				_sliderText.text = _proportionalFormatLocKey.Text(Model.CurrentExp, Model.TotalExpForNextLevel);
				// The normalized progress comes ready-made in the model. It is only narrowed from
				// double to float here.
				_slider.value    = (float)Model.NormalizedToNextLevel;
			}
		}

		protected override IPromise OnDataChanged()
		{
			UpdateBar();
			
			// reset prediction bar
			_predictingSlider.value = 0f;
			
			return base.OnDataChanged();
		}

		public void SetPredictedSlider(float value)
		{
			// At max level the prediction is ignored, so the full main bar is not overlaid.
			if (!Model.MaxLevel)
			{
				_predictingSlider.value = value;
			}
		}

		public override void Dispose()
		{
			_predictingSlider.value = 0f;
			base.Dispose();
		}
	}
}
