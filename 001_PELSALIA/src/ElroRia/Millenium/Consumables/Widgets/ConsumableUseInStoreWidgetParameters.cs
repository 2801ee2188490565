/*
 * Carries the store id and consumable id that ConsumableScreen passes to the use panel.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets
{
	public sealed class ConsumableUseInStoreWidgetParameters : WidgetParameters
	{
		public int ConsumableStoreId;
		public int ConsumableId;
	}
}
