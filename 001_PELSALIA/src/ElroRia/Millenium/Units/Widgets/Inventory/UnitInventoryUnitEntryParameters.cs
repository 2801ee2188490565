/*
 * Parameters for one inventory tile: the asset id, the hospital-view flag, the count flagged to
 * revive, and the creating widget. Set fills all four and returns the same instance; its defaults
 * give a normal tile with a revive count of zero.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Widgets.Inventory
{
    public class UnitInventoryUnitEntryParameters : WidgetParameters
    {
        public int UnitOrTrapId { get; private set; }
        public bool DisplayInHospital { get; private set; }
        public long FlagToReviveCount { get; private set; }

        public Widget ScreenSource { get; private set; }

        public UnitInventoryUnitEntryParameters Set(Widget screenSource, int unitOrTrapId, bool displayInHospital = false, long flagToReviveCount = 0)
        {
            ScreenSource = screenSource;
            UnitOrTrapId = unitOrTrapId;
            DisplayInHospital = displayInHospital;
            FlagToReviveCount = flagToReviveCount;
            return this;
        }
    }
}
