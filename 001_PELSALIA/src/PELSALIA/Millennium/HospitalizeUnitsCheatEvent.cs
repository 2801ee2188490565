/*
 * Game event carrying a list of unit quantities; Set stores the list reference and returns the
 * same instance, so creating and sending the event can be chained.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class HospitalizeUnitsCheatEvent : GameEvent
    {
        public List<Quantity> UnitList { get; private set; }

        public HospitalizeUnitsCheatEvent Set(List<Quantity> unitList)
        {
            UnitList = unitList;
            return this;
        }
    }
}
