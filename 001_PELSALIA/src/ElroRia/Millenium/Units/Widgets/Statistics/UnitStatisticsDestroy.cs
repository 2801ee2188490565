/*
 * Sets up a slider and a button for picking an amount to destroy. The slider goes up to MaxAmount,
 * and the button is enabled only when MaxAmount is positive. Pressing it passes the slider's
 * value, converted to long, to the model's callback if one is set.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Units.Widgets.Statistics
{
	public class UnitStatisticsDestroy : Widget<UnitStatisticsDestroyParameters>
	{
		[SerializeField] [SlotConstrain(typeof(SliderWithInputField))] protected SliderSlotContent DestroySlider;
		[SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent DestroyButton;

		[SerializeField] protected LocalizationKey _dismissLocKey;

		protected override IPromise InitializeData()
		{
			// For units only, the button uses the dismiss text key.
			if (Model.IsUnit)
			{
				DestroyButton.Parameters.LocId = _dismissLocKey;
			}

			// Min puts the start value and the lower bound at 1, or at MaxAmount when that is
			// below 1; for example, 0 gives a slider from 0 to 0.
			DestroySlider.Parameters.CurrentValue = Mathf.Min(1f, (float)Model.MaxAmount);
			DestroySlider.Parameters.MinValue = Mathf.Min(1f, (float)Model.MaxAmount);
			DestroySlider.Parameters.MaxValue = Model.MaxAmount;

			DestroyButton.Parameters.Action = OnDestroyButtonPressed;
			DestroyButton.Parameters.Enabled = Model.MaxAmount > 0;

			return Promise.All(SpawnContentInLayout(DestroySlider, DestroySlider.Parameters),
							   SpawnContentInLayout(DestroyButton, DestroyButton.Parameters));
		}

		private void OnDestroyButtonPressed()
		{
			Model.Callback?.Invoke(SliderValue);
		}

		protected long SliderValue => Convert.ToInt64(DestroySlider.As<SliderWithInputField>().CurrentValue);
	}
}
