/*
 * Game event carrying a list of unit quantities; Set stores the list and returns the same event so
 * it can be sent in one expression.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Units.Events.Cheats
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
