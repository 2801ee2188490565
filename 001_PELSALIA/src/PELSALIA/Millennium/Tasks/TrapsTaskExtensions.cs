/*
 * Converts a protobuf traps task into the client TrapTask, passing its id, WodId, amount and task
 * duration to the constructor.
 */
using ElroRia.Millenium.Units.Data;

namespace PELSALIA.Millennium.Tasks
{
    public static class TrapsTaskExtensions
    {
        public static TrapTask Parse(this Com.Elroria.Millennium.Protobuf.Military.TrapsTask protobufTask)
        {
            TrapTask task = new TrapTask(
                protobufTask.Id,
                protobufTask.WodId,
                protobufTask.Amount,
                protobufTask.TaskDuration);
            return task;
        }
    }
}
