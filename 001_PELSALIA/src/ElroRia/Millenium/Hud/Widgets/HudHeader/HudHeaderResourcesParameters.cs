/*
 * Carries no data beyond the base widget parameters.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
	public class HudHeaderResourcesParameters : WidgetParameters
	{
	}
}
