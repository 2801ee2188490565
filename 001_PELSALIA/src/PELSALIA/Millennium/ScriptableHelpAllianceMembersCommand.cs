/*
 * Builds a command that offers help on each request the alliance help handler lists, in its sorted
 * order, under the current alliance id.
 */
namespace PELSALIA.Millennium {
    using System.Collections.Generic;

    using Com.Elroria.Millennium.Protobuf.Alliance.Help;

    using ElroRia.Millenium.Alliance;
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;

    public  class ScriptableHelpAllianceMembersCommand : ScriptableCommand
    {
        override public IClientServerCommand GetCommand()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            var helpAbles = allianceSystem.AllianceHelpHandler.GetSortedAllianceHelps();
            var list = new List<long>();
            for (int i = 0; i < helpAbles.Count; i++)
            {
                AllianceHelp help = helpAbles[i];
                // Takes the first task present in the order building, hospitals, research. A
                // request with none of these adds id 0.
                var id = help.BuildingTask != null ? help.BuildingTask.Id : (help.HospitalsTask != null ? help.HospitalsTask.Id : (help.ResearchTask != null ? help.ResearchTask.Id : 0));
                list.Add(id);
            }
            return new HelpAllianceMembersCommand(allianceSystem.AllianceId, list);
        }
    }
}
