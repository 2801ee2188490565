using System;

namespace ElroRia.Moonshots.Shared {
	/// <summary>
	/// Widget parameter that configures a slider. <br />
	/// Preset slot content that can be attach to a widget paremeter.
	/// </summary>
	[Serializable()]
	public class SliderParameters : WidgetParameters {
		/// <summary>
		/// When WholeNumbers is set, widgets floor CurrentValue and MaxValue. For example, a max of
		/// 4.7 becomes 4.
		/// </summary>
		public float CurrentValue;
		public bool WholeNumbers;
		public float MinValue;
		public Action<float> ValueChangedAction { get; set; }
		public Action<float> OnEndEdit { get; set; }
		/// <summary>
		/// Ignored when WholeNumbers is set; whole numbers are shown with 0 decimals.
		/// </summary>
		public int Decimals = 2;
		public float MaxValue = 1f;
		public bool ShowBackground;

		/// <summary>
		/// A no-op default lets ValueChangedAction be called without a null check.
		/// </summary>
		public SliderParameters() {
			ValueChangedAction = (f) => {};
		}
		
	}
	
	/// <summary>
	/// SlotContent used when requiring parameters of type SliderParameters.
	/// </summary>
	[Serializable()]
	public class SliderSlotContent : SlotContent {
		public SliderParameters Parameters;
	}
}
