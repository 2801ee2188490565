/*
 * Adds plus and minus buttons that move CurrentValue by one, kept within the model's range. For
 * example, with MaxValue 10 and a value of 10, plus leaves it at 10. The buttons are hooked up
 * before the base listeners and unhooked before them as well.
 */
using UnityEngine;
using UnityEngine.UI;
using UI = UnityEngine.UI;

namespace ElroRia.Moonshots.Shared {
	/// <summary>
	/// A Widget to display information in slide params must be done through parameters inside. 
	/// </summary>
	public class SliderWithInputFieldPlusMinus : SliderWithInputField {
		[SerializeField]
		private UI.Button _plusButton;
		[SerializeField]
		private UI.Button _minusButton;

		private void OnPlus() {
			CurrentValue = Mathf.Clamp(CurrentValue + 1, Model.MinValue, Model.MaxValue);
		}

		private void OnMinus() {
			CurrentValue = Mathf.Clamp(CurrentValue - 1, Model.MinValue, Model.MaxValue);
		}

		protected override void AddListeners() {
			_plusButton.onClick.AddListener(OnPlus);
			_minusButton.onClick.AddListener(OnMinus);
			base.AddListeners();
		}

		protected override void RemoveListeners() {
			_plusButton.onClick.RemoveListener(OnPlus);
			_minusButton.onClick.RemoveListener(OnMinus);
			base.RemoveListeners();
		}
	}
}
