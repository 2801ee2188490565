/*
 * Builds a login command from the account system's player id and default password. The other three
 * arguments are passed as null.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ScriptableLoginCommand : ScriptableCommand
    {
        override public IClientServerCommand GetCommand()
        {
            var playerId = Systems.Get<AccountSystem>().PlayerId;
            var password = Systems.Get<AccountSystem>().GetDefaultPassword();

            var command = new LoginCommand(playerId, null, password, null, null);

            return command;
        }
    }
}
