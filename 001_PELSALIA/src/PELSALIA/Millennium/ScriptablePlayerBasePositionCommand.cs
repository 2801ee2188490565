/*
 * Builds a base position command for the account system's current base id, which is read each time
 * a command is requested.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ScriptablePlayerBasePositionCommand : ScriptableCommand
    {
        override public IClientServerCommand GetCommand()
        {
            var playerId = Systems.Get<AccountSystem>().BaseId;
            var command = new PlayerBasePositionCommand(playerId);

            return command;
        }
    }
}
