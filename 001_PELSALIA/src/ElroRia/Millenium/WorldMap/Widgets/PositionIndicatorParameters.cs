/*
 * Widget parameters holding a settable target Renderer for position indicators.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets
{
	public class PositionIndicatorParameters : WidgetParameters
	{
		public Renderer Target { get; set; }
	}
}
