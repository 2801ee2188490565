/*
 * Game event carrying one item-and-quantity pair of units to destroy. Set stores it and returns
 * this instance, so creation and filling chain in one expression.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
    public class UnitsDestroyEvent : GameEvent
    {
        public UnitsDestroyEvent()
        {
        }
        
        public QuantityItemWod Quantity { get; private set; }
        
        public UnitsDestroyEvent Set(QuantityItemWod quantity)
        {
            Quantity = quantity;
            return this;
        }
    }
}
