using System.Collections.Generic;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// A tab of the settings screen: one SettingEntry row for each of its Settings, in order.
	/// </summary>
	public class SettingsTab : TabWidget<ScreenWithTabsParameters>
	{
		[SerializeField]
		protected List<Setting> Settings = new List<Setting>();

		[SerializeField, SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent SettingsList;

		protected override IPromise InitializeData()
		{
			SettingsList.Parameters.EntriesParameters = Settings.ConvertAll(setting => (object)new SettingEntryParameters { MySetting = setting });
			return Promise.All(base.InitializeData(), SpawnContentInLayout(SettingsList, SettingsList.Parameters));
		}
	}
}
