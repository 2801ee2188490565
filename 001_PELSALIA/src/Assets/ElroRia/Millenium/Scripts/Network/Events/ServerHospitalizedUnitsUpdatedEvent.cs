using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Network.Events
{
    /// <summary>
    /// A server event to notify that the hospitalized units has been updated.
    /// </summary>
    public class ServerHospitalizedUnitsUpdatedEvent : GameEvent
    {
        public List<Quantity> Units { get; private set; }
        public HospitalTask HospitalTask { get; private set; }

        /// <summary>
        /// Units are the hospitalized unit quantities; the task is the one currently running at the
        /// hospital.
        /// </summary>
        public ServerHospitalizedUnitsUpdatedEvent Set(List<Quantity> units, HospitalTask task)
        {
            Units = units;
            HospitalTask = task;
            return this;
        }
    }
}
