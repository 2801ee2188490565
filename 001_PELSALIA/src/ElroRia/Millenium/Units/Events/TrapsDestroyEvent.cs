/*
 * Game event carrying one item-and-quantity pair of traps to destroy. Set stores it and returns
 * the same instance, so the event can be created and filled in one chained call.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
    public class TrapsDestroyEvent : GameEvent
    {
        public TrapsDestroyEvent()
        {
        }
        
        public QuantityItemWod TrapsToDestroy { get; private set; }

        public TrapsDestroyEvent Set(QuantityItemWod trapsToDestroy)
        {
            TrapsToDestroy = trapsToDestroy;
            return this;
        }
    }
}
