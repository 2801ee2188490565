/*
 * Builds a leave command for the alliance id the alliance system currently holds, with no settings
 * of its own.
 */
namespace PELSALIA.Millennium {
    using ElroRia.Millenium.Alliance;
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;

    public  class ScriptableLeaveAllianceCommand : ScriptableCommand
    {
        public override IClientServerCommand GetCommand()
        {
            return new LeaveAllianceCommand(Systems.Get<AllianceSystem>().AllianceId);
        }
    }
}
