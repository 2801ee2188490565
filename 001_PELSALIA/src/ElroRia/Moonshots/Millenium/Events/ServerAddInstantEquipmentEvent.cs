using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Equipment;

namespace ElroRia.Moonshots.Millenium.Events
{
    /// <summary>
    /// An event that holds information about the received equipment after a add instant equipment or add few random equipment command request
    /// is sent to the server.
    /// </summary>
    public sealed class ServerAddInstantEquipmentEvent : GameEvent
    {
        /// <summary>
        /// Holds one equipment item, the same for both the instant add command and the few random
        /// equipment command.
        /// </summary>
        public Equipment Equipment { get; private set; }

        /// <summary>
        /// Sets the needed information for this event.
        /// </summary>
        /// <param name="equipment"></param>
        public ServerAddInstantEquipmentEvent Set(Equipment equipment)
        {
            Equipment = equipment;
            return this;
        }
    }
}
