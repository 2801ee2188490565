/*
 * Builds a purchase command for the object id held by a WodIdAsset and a configured amount.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;
    using static ElroRia.Moonshots.Shared.Constants;

    public class ScriptablePurchaseConsumablesCommand : ScriptableCommand
    {
        public WodIdAsset WodId;

        public int Ammount;

        override public IClientServerCommand GetCommand()
        {
            // WodId must be assigned in the asset, because its Id is read each time the command is
            // built.
            var command = new PurchaseConsumablesCommand(this.WodId.Id, this.Ammount);

            return command;
        }
    }
}
