/*
 * Carries a maximum amount, a unit flag and an optional callback. Set fills all three and returns
 * the same object, so the call can be chained.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Widgets.Statistics
{
	public class UnitStatisticsDestroyParameters : WidgetParameters
	{
		public long MaxAmount { get; private set; }
		public Action<long> Callback { get; private set; }
		public bool IsUnit { get; private set; }

		public UnitStatisticsDestroyParameters Set(long maxAmount, bool isUnit, Action<long> callback = null)
		{
			IsUnit = isUnit;
			MaxAmount = maxAmount;
			Callback = callback;

			return this;
		}
	}
}
