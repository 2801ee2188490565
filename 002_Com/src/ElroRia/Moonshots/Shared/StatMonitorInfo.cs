using System;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// One cost watched by StatRequirementHelper: the callback hears when it becomes fulfilled or
	/// stops being so.
	/// </summary>
	public class StatMonitorInfo
	{
		public StatMonitorInfo(IQuantityItemWod quantityWod, Action<bool> changedCallback, bool fulfilled)
		{
			QuantityWod = quantityWod;
			ChangedCallback = changedCallback;
			Fulfilled = fulfilled;
		}

		public IQuantityItemWod QuantityWod { get; private set; }

		public Action<bool> ChangedCallback { get; private set; }

		public bool Fulfilled { get; set; }
	}
}
