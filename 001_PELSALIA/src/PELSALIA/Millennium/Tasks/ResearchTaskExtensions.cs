/*
 * Converts a protobuf research task into the client ResearchTask, carrying over its id, level id,
 * duration and whether alliance help may be requested.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using ElroRia.Millenium.Research.Data;

namespace PELSALIA.Millennium.Tasks
{
    public static class ResearchTaskExtensions
    {
        public static ResearchTask Parse(this Com.Elroria.Millennium.Protobuf.Research.ResearchTask protobufTask)
        {
            ResearchTask task = new ResearchTask(
                protobufTask.Id,
                protobufTask.LevelWodId,
                protobufTask.TaskDuration,
                protobufTask.CanRequestHelp);
            return task;
        }
    }
}
