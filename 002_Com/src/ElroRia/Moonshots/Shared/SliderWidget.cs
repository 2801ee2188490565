/*
 * A slider that passes every value change to the model's ValueChangedAction and, whenever its data
 * changes, copies the range and value from the model. With WholeNumbers set, the max and the value
 * are floored, so a MaxValue of 9.7 becomes 9.
 */
using UnityEngine;
using UI = UnityEngine.UI;

namespace ElroRia.Moonshots.Shared {
	/// <summary>
	/// A Widget to display information in a slider
	/// </summary>
	public class SliderWidget : Widget<SliderParameters> {

		[SerializeField] protected UI.Slider Slider;
		
		protected override IPromise InitializeData() {
			Slider.onValueChanged.AddListener((value) => { Model.ValueChangedAction?.Invoke(value); });
			
			ApplyParameters(Model);
			
			return Promise.Resolved();
		}

		protected override IPromise OnDataChanged() {
			Slider.wholeNumbers = Model.WholeNumbers;
			Slider.minValue = Model.MinValue;
			Slider.maxValue = Model.WholeNumbers ? Mathf.Floor(Model.MaxValue) : Model.MaxValue;
			Slider.value = Model.WholeNumbers ? Mathf.Floor(Model.CurrentValue) : Model.CurrentValue;
			return base.OnDataChanged();
		}
	}
}
