namespace ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons
{
	using System;
	using ElroRia.Moonshots.Shared;

	/// <summary>
	/// The consumable an input uses and the screen's callbacks: ConsumablesUsed with the amount
	/// chosen, QuantityChanged while the amount moves, InputChanged when another consumable is set.
	/// </summary>
	[Serializable]
	public class ConsumableUseInputParameters : WidgetParameters
	{
		public int ConsumableId;
		public Action<int> ConsumablesUsed;
		public Action<int> QuantityChanged;
		public Action InputChanged;
	}
}
