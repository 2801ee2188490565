/*
 * Game event carrying one item-and-quantity pair of units to recruit and whether recruitment is
 * instant. Set assigns both and returns this.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
	public class UnitsRecruitmentEvent : GameEvent
	{
		public UnitsRecruitmentEvent()
		{
		}

		public QuantityItemWod Quantity { get; private set; }
		public bool IsInstant { get; private set; }

		public UnitsRecruitmentEvent Set(QuantityItemWod quantity, bool isInstant)
		{
			Quantity = quantity;
			IsInstant = isInstant;
			return this;
		}
	}
}
