/*
 * Builds a request for alliance help on the first active task the task system returns, under the
 * current alliance id.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Alliance;
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;

    public  class ScriptableSeekForAllianceHelpCommand : ScriptableCommand
    {
        override public IClientServerCommand GetCommand()
        {
            long taskId = 0;
            var tasks = Systems.Get<TaskSystem>().GetAllActiveTasks();
            // When the task list is null or empty, the task id stays 0.
            if (tasks != null && tasks.Count > 0)
                taskId = tasks[0].UniqueIdPerType;
            return new SeekForAllianceHelpCommand(Systems.Get<AllianceSystem>().AllianceId, taskId);
        }
    }
}
