/*
 * Converts a protobuf units task into the client UnitTask by passing its id, WodId, amount and
 * task duration straight to the constructor.
 */
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Millenium.Units.Data;

namespace PELSALIA.Millennium.Tasks
{
    public static class UnitsTaskExtensions
    {
        public static UnitTask Parse(this Com.Elroria.Millennium.Protobuf.Military.UnitsTask protobufUnitsTask)
        {
            var task = new UnitTask(
                protobufUnitsTask.Id,
                protobufUnitsTask.WodId,
                protobufUnitsTask.Amount,
                protobufUnitsTask.TaskDuration);
            return task;
        }
    }
}
