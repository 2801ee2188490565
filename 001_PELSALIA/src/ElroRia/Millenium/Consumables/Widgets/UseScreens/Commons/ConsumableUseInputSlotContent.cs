/*
 * Slot content that carries its own ConsumableUseInputParameters and is serialized with them.
 */
namespace ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons
{
	using System;
	using ElroRia.Moonshots.Shared;

	[Serializable]
	public class ConsumableUseInputSlotContent : SlotContent
	{
		public ConsumableUseInputParameters Parameters;
	}
}
