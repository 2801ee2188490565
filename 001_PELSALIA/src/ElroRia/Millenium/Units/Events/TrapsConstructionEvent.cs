/*
 * Game event carrying a single item-and-quantity pair of traps to construct and whether
 * construction is instant. Set assigns both and returns this instance for chaining.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
	public class TrapsConstructionEvent : GameEvent
	{
		public TrapsConstructionEvent()
		{
		}

		public QuantityItemWod TrapsToConstruct { get; private set; }
		public bool IsInstant { get; private set;  }
		
		public TrapsConstructionEvent Set(QuantityItemWod trapsToConstruct, bool isInstant)
		{
			TrapsToConstruct = trapsToConstruct;
			IsInstant = isInstant;
			return this;
		}
	}
}
