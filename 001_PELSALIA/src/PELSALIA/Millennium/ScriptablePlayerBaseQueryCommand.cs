/*
 * Builds a player base query around a new PlayerData instance each time, so no data carries over
 * between requests.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Network;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ScriptablePlayerBaseQueryCommand : ScriptableCommand
    {
        override public IClientServerCommand GetCommand()
        {
            return new PlayerBaseQueryCommand(new PlayerData());
        }
    }
}
