/*
 * Game event carrying the unit quantities to revive and whether the revival is instant. Set
 * assigns both values and returns this same instance for chaining.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Units.Events
{
	public class UnitsRevivalEvent : GameEvent
	{
		public UnitsRevivalEvent()
		{
		}

		public List<QuantityItemWod> UnitsToRevive { get; private set; }
		public bool IsInstant { get; private set; }

		public UnitsRevivalEvent Set(List<QuantityItemWod> unitsToRevive, bool isInstant)
		{
			// The list reference is stored as given, so any later change the caller makes to that
			// list shows through this property.
			UnitsToRevive = unitsToRevive;
			IsInstant = isInstant;
			return this;
		}
	}
}
