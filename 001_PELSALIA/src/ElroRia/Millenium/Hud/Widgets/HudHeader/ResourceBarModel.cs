/*
 * Exposes the resource list of MillenniumStatsSystem, looked up anew on every read rather than
 * stored.
 */
using System.Collections.Generic;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
	public class ResourceBarModel : IResourceBarModel, IWidgetModel
	{

		public List<ResourceModel> Resources => Systems.Get<MillenniumStatsSystem>().Resources;
	}
}
