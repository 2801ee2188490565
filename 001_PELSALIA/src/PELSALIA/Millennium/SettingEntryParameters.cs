/*
 * Model for a SettingEntry row: the Setting it shows.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class SettingEntryParameters : IWidgetModel
	{
		public Setting MySetting;
	}
}
