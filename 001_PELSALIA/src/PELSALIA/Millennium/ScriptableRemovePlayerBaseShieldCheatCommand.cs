/*
 * Builds a cheat command that sets the shield of the current player's base to zero, using the
 * account system's base id.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Network.Commands.Cheats;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ScriptableRemovePlayerBaseShieldCheatCommand : ScriptableCommand
    {
        override public IClientServerCommand GetCommand()
        {
            var NoProtection = 0;
            return new UpdatePlayerBaseShieldCheatCommand(Systems.Get<AccountSystem>().BaseId, NoProtection);
        }
    }
}
