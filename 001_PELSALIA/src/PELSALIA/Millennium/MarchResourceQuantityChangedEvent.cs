/*
 * A game event carrying one Quantity, assigned through the chainable Set, which returns the same
 * instance for construction in one expression.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchResourceQuantityChangedEvent : GameEvent {
        public MarchResourceQuantityChangedEvent() { }

        public Quantity Quantity {
            get; private set;
        }

    public MarchResourceQuantityChangedEvent Set(Quantity quantity) {
        Quantity = quantity;
        return this;
    }
    }
}
