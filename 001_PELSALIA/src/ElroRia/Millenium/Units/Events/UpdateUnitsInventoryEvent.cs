/*
 * Sealed game event with no data; raising it is the whole signal about the units inventory.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
    public sealed class UpdateUnitsInventoryEvent : GameEvent
    {
        public UpdateUnitsInventoryEvent()
        {
        }
    }
}
