/*
 * Data for one equipment entry and a slot content whose typed Parameters field hides the base
 * field. Action receives these same parameters on click.
 */
using System;

using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
	[Serializable]
	public class HeroEquipmentEntryParameters : WidgetParameters
	{
		public WodIdAsset EquipmentSlot;
		public int LevelWodId;
		public int Quality;
		public bool Locked;

		public Action<HeroEquipmentEntryParameters> Action;
	}

	[Serializable]
	public class HeroEquipmentEntrySlotContent : SlotContent
	{
		public new HeroEquipmentEntryParameters Parameters = new HeroEquipmentEntryParameters();
	}
}
