/*
 * Builds a query for the help requests of the player's current alliance, taking the alliance id
 * from the alliance system.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Alliance;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;

    public  class ScriptableGetAllianceHelpQueryCommand : ScriptableCommand
    {
        override public IClientServerCommand GetCommand()
        {
            return new GetAllianceHelpQueryCommand(Systems.Get<AllianceSystem>().AllianceId);
        }
    }
}
