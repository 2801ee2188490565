/*
 * Sends the chosen special chest ids to the server as message 184 and applies the response. On
 * success it broadcasts updated stats, plus the inventory when a non-empty one came back. On error
 * it shows an error dialog and throws a `CommandException` carrying this command's message id.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class SpecialChestCollectCommand : ClientServerCommand<SpecialChestCollectRequest, SpecialChestCollectResponse>
    {
        public SpecialChestCollectCommand(List<long> specialChestIds) : base(184)
        {
            Request.SpecialChestId = specialChestIds;
        }

        public override void ProcessResponse(SpecialChestCollectResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            
                // A missing or empty inventory sends no inventory event; stats are still sent.
                if (response.CurrentInventory != null && response.CurrentInventory.Count > 0)
                {
                    EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.CurrentInventory));
                }
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                // Thrown after the dialog opens, so the caller also sees the failure.
                throw new CommandException(response.Error, MessageId);
            }
        }
        
        /// <summary>
        /// Mock mode applies nothing.
        /// </summary>
        public override void ProcessMockResponse()
        {
        }
    }
}
