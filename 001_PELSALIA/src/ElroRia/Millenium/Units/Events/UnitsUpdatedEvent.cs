/*
 * Game event carrying a dictionary from int keys to protobuf Quantity values. Set stores the
 * dictionary reference as given and returns this.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
    public class UnitsUpdatedEvent : GameEvent
    {
        public UnitsUpdatedEvent()
        {
        }

        public Dictionary<int, Quantity> Units { get; private set; }

        public UnitsUpdatedEvent Set(Dictionary<int, Quantity> units)
        {
            Units = units;
            return this;
        }
    }
}
