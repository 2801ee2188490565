/*
 * Laboratory building screen whose data load wraps the base building screen's load in Promise.All.
 */
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Research.UI.Screens
{
	public class LaboratoryScreen : BuildingScreen
	{
		protected override IPromise InitializeData()
		{
			return Promise.All(base.InitializeData());
		}
	}
}
