/*
 * Builds a construct command from slot and building ids, which are kept as strings, and an instant
 * flag.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ScriptableConstructBuildingCommand : ScriptableCommand
    {
        public string _buildingId { get; set; }
        public string _slotId { get; set; }
        public bool IsInstant;

        override public IClientServerCommand GetCommand()
        {
            // long.Parse throws when either id text is null or not a number, so both must be set
            // before GetCommand is called.
            var slotId = long.Parse(this._slotId);
            var buildingId = long.Parse(this._buildingId);
            var command = new ConstructBuildingCommand(slotId, buildingId, this.IsInstant);

            return command;
        }
    }
}
