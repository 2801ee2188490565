/*
 * A game event carrying a unit Quantity, assigned through the chainable Set, which returns the
 * same instance for one-expression construction.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchUnitQuantityChangedEvent : GameEvent {
        public MarchUnitQuantityChangedEvent() { }

        public Quantity UnitQuantity {
            get; private set;
        }

        public MarchUnitQuantityChangedEvent Set(Quantity unitQuantity) {
            UnitQuantity = unitQuantity;
            return this;
        }
    }
}
