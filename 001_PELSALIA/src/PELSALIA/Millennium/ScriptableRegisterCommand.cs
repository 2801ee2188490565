/*
 * Builds a registration command with both arguments null each time one is requested.
 */
namespace PELSALIA.Millennium
{
using ElroRia.Millenium.Network.Commands;
using ElroRia.Moonshots.CoreNetwork;

public class ScriptableRegisterCommand : ScriptableCommand
{
    override public IClientServerCommand GetCommand()
    {
        var command = new RegisterCommand(null, null);

        return command;
    }
}
}
