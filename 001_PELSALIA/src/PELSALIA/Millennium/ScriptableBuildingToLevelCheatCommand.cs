/*
 * Builds a cheat command for the current player's base and an object id set as text.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Network.Commands.Cheats;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;

    using UnityEngine;

    public class ScriptableBuildingToLevelCheatCommand : ScriptableCommand
    {
        [SerializeField]
        private int _wodId;

        /// <summary>
        /// Write-only setter for UI text. Text that is not an integer sets the id to 0.
        /// </summary>
        public string WodId { set { this._wodId = int.TryParse(value, out var parsedWodId) ? parsedWodId : default; } }

        public override IClientServerCommand GetCommand()
        {
            return new BuildingToLevelCheatCommand(Systems.Get<AccountSystem>().BaseId, this._wodId);
        }
    }
}
