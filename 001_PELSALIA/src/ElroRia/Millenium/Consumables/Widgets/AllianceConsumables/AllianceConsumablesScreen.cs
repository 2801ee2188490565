/*
 * A tabbed consumables screen that gives its inspector-assigned list of localized tab titles to
 * the tab bar before the base initialization runs.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Consumables.Widgets.AllianceConsumables {
	public class AllianceConsumablesScreen : ScreenWithTabs<ConsumablesScreenParamters> {
		[UnityEngine.SerializeField]
		private List<LocalizationKey> _titles = new List<LocalizationKey>();

		public override void OnInitialized() {
			TabBar.As<ScreenTabBar>().SetTabTitles(_titles);
            base.OnInitialized();
		}
	}
}
