/*
 * Game event carrying a list of protobuf Quantity values together with the HospitalTask they
 * relate to. Set assigns both by reference and returns this instance for chaining.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
	public class UnitsHospitalizedUpdatedEvent : GameEvent
	{
		public UnitsHospitalizedUpdatedEvent()
		{
		}

		public List<Quantity> Units { get; private set; }
		public HospitalTask HospitalTask { get; private set; }

		public UnitsHospitalizedUpdatedEvent Set(List<Quantity> units, HospitalTask hospitalTask)
		{
			Units = units;
			HospitalTask = hospitalTask;
			return this;
		}
	}
}
