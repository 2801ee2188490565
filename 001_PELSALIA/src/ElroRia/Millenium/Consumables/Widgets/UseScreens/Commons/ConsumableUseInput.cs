namespace ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons
{
	using UnityEngine;
	using ElroRia.Moonshots.Shared;

	/// <summary>
	/// Amount slider and use button for the selected consumable: the button hands the amount on
	/// the slider to Model.ConsumablesUsed. The amount runs from 1 (0 when nothing can be used) to
	/// the maximum the screen sets.
	/// </summary>
	public class ConsumableUseInput : Widget<ConsumableUseInputParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(SliderWithInputField))]
		private SliderSlotContent Amount;

		[SerializeField]
		[SlotConstrain(typeof(DefaultButtonWidget))]
		private DefaultButtonSlotContent Use;

		private int Quantity
		{
			get { return (int)Amount.As<SliderWithInputField>().CurrentValue; }
		}

		protected override IPromise InitializeData()
		{
			Amount.Parameters.WholeNumbers = true;
			Amount.Parameters.ValueChangedAction = OnAmountChanged;
			Use.Parameters.Action = OnUse;

			return Promise.All(
				SpawnContentInLayout(Amount, Amount.Parameters),
				SpawnContentInLayout(Use, Use.Parameters));
		}

		public void Show()
		{
			Visible = true;
		}

		public void Hide()
		{
			Visible = false;
		}

		/// <summary>
		/// The screen answers InputChanged by setting the maximum for the new consumable.
		/// </summary>
		public void SetConsumable(int consumableId, bool fromInventory)
		{
			Model.ConsumableId = consumableId;
			Model.InputChanged?.Invoke();
		}

		public void SetMaximum(int maximum)
		{
			SliderWithInputField slider = Amount.As<SliderWithInputField>();
			slider.SetMinValue(Mathf.Min(maximum, 1));
			slider.MaximumValue = maximum;

			if (Quantity > maximum)
			{
				slider.CurrentValue = maximum;
			}

			Use.As<DefaultButtonWidget>().Interactable = maximum > 0;
		}

		public void SetCurrentToMaximum()
		{
			SliderWithInputField slider = Amount.As<SliderWithInputField>();
			slider.CurrentValue = slider.MaximumValue;
		}

		private void OnAmountChanged(float amount)
		{
			Model.QuantityChanged?.Invoke((int)amount);
		}

		private void OnUse()
		{
			if (Quantity > 0)
			{
				Model.ConsumablesUsed?.Invoke(Quantity);
			}
		}
	}
}
